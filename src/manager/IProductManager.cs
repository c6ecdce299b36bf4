/*
 * Declares the Product manager with internal access, since no modifier is given. It adds a
 * title-existence check plus Clear and FillProductList, which take no arguments and return
 * nothing.
 */
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.manager
{
    using SearchResultStatusEnum = JalvaTor.Framework.util.enumeration.SearchResultStatusEnum;
    using manager = Framework.manager;
    using events = Framework.events;

    interface IProductManager : manager.IModelManager<Product>
    {
        bool IsElementByTitleExists(string title);
        void Clear();
        void FillProductList();
    }
}
