using System;
using System.Collections.Generic;
using JalvaTor.Framework.util;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Storage of one kind of model in the local database.
    /// </summary>
    public interface IModelManager<T>
    {
        Type getModelClass();

        T findModelById(object id);

        Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> exps, ICollection<SortField> sorts);

        T createModel(T model);

        T updateModel(T model);

        T updateModelWithoutValidate(T model);

        T eraseModel(T model);

        T validateModel(T model, bool isNew);
    }
}
