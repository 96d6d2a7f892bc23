/*
 * Serializable page of results with size, index, a DataSize count and the item list; T must be a
 * reference type.
 */
using System;
using System.Collections.Generic;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class PageReturnParam<T> : BaseModel where T :class
    {
        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public int DataSize { get; set; }

        public List<T> PageData { get; set; }
    }
}
