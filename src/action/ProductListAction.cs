/*
 * Adds products by title, in plain form or with an RTF title, and reports every outcome through
 * exceptions. A duplicate plain title or a finished insert throws AppAddNewReferenceElement with a
 * message key, and other failures are wrapped in AppException. Clear calls Clear on a new
 * ProductManager.
 */
namespace JalvaTor.Carnet.action {
    using System;
    using JalvaTor.Framework.action;
    using JalvaTor.Carnet.models;
    using JalvaTor.Framework.manager;
    using JalvaTor.Carnet.manager;
    using JalvaTor.Carnet.util.exception;
    using JalvaTor.Framework.exception;


    public class ProductListAction : AbstractModelListAction<Product> {
        public override Product getNewModel() {
            return new Product();
        }

        protected override IModelManager<Product> getModelManager() {
            return ProductManager.Instance;
        }


        public void InsertNew(string value) {
            IProductManager productManager = ProductManager.Instance;
            // The title check runs before model is assigned, so a duplicate leaves the current
            // model untouched.
            bool alreadyExists = productManager.IsElementByTitleExists(value);
            if (alreadyExists) {
                throw new AppAddNewReferenceElement("reference_element_exists");
            }
            model = new Product(value);
            // An AppException from createModel is rethrown, and any other exception is wrapped
            // under the key error_create_good.
            try {
                createModel();
            }
            catch (AppException exc) {
                throw exc;
            }
            catch (Exception exc) {
                throw new AppException("error_create_good", exc);
            }
            // Reached only when createModel returned normally, so callers see success as this
            // exception.
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        public void Clear() {
            IProductManager productManager = new ProductManager();
            productManager.Clear();
        }

        /// <summary>
        /// Unlike the single-title overload, this one creates the product without checking for a
        /// duplicate title.
        /// </summary>
        public void InsertNew(String title, String titleRtf) {
            model = new Product() {Title=title, TitleRtf=titleRtf};
            try{
                createModel();
            }
            // ReSharper disable RedundantCatchClause
            catch (AppException exc) {
                throw exc;
            }
            catch (Exception exc) {
                throw new AppException("error_create_usage", exc);
            }
            // ReSharper restore RedundantCatchClause
            throw new AppAddNewReferenceElement("reference_element_added");
        }
    }
}
