/*
 * Orders lookup entries ascending by Code, using Code's own CompareTo.
 */
using System;
using System.Collections.Generic;
using Infusion.DataObjects;


namespace Infusion.CommonUtilities
{
    public class CustomerTypeCodeComparer: IComparer<DOLookupExternal>
    {
        public int Compare(DOLookupExternal x, DOLookupExternal y)
        {
            return x.Code.CompareTo(y.Code); 
        }


    }
}
