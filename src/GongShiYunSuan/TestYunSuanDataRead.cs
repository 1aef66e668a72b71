/*
 * Reader for trying out formulas without data: every word evaluates to its own text, so only
 * literal values give meaningful results. RowCollection and ParamsList are stored, but GetValue
 * ignores them.
 */
using System.Collections;

namespace GongShiYunSuan
{
    public class TestYunSuanDataRead : GongShiYunSuan.IYunSuanDataRead
    {
        public ArrayList rowCollection = null;
        public object[] paramsList = null;

        public TestYunSuanDataRead()
        {
            
        }
        #region IYunSuanDataRead 成员

        public ArrayList RowCollection
        {
            get
            {
                return this.rowCollection;
            }
            set
            {
                this.rowCollection = value;
            }
        }

        public object[] ParamsList
        {
            get
            {
                return this.paramsList;
            }
            set
            {
                this.paramsList = value;
            }
        }

        public object GetValue(string valueString)
        {
            // Returns the word unchanged, e.g. 5 stays the string 5.
            return valueString;
        }
        #endregion
    }
}
