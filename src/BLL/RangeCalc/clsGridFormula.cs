/*
 * Abstract base for grid calculations: callers supply a decimal grid, a bool grid and strings,
 * then call Exec, which subclasses implement; the fields stay null until set.
 */
namespace BLL.RangeCalc
{
    public abstract class clsGridFormula
    {
        #region Definitions
        protected decimal[,] _data = null;
        protected string[] _explain = null;
        protected bool[,] _notNull = null;
        #endregion Definitions

        // ctor
        public clsGridFormula()
        { 
        }


        public void SetData(decimal[,] aData,
            bool[,] aNotNull)
        {
            // Only array references are stored, so later changes by caller or subclass are shared.
            _data = aData;
            _notNull = aNotNull;
        }
        public void setExplain(string[] aExplain)
        {
            _explain = aExplain;
        }

        public abstract void Exec();
    }
}
