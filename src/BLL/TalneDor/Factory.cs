/*
 * Loads one factory record, with its name, area and station, from the database by factory ID. The
 * ID constructor runs Load at once, and the parameterless constructor leaves every field null with
 * no query. All four properties are read-only, so Load is the only place that fills them.
 */
using System;
using System.Data;

namespace BLL.TalneDor
{
    public class Factory
    {
        #region CONSTANT
        private string _FactoryID;
        private string _FactoryName;
        private string _AreaID;
        private string _StationID;

        public string FactoryID
        {
            get { return _FactoryID; }
        }

        public string FactoryName
        {
            get { return _FactoryName; }
        }

        public string AreaID
        {
            get { return _AreaID; }
        }

        public string StationID
        {
            get { return _StationID; }
        }

        #endregion

        #region CONSTRUCTION
        public Factory() { }

        public Factory(string factoryID)
        {
            _FactoryID = factoryID;
            // Load uses FactoryID, so the ID must be assigned before this call.
            Load();
        }
        #endregion

        #region FUNCTIONS

        private void Load()
        {
            BLL.CS.csRequest request = new BLL.CS.csRequest();
            Websharp.Base.QueryParameterCollection paras = new Websharp.Base.QueryParameterCollection();
            paras.Add("@trantype", "Cascade");
            paras.Add("@Factory", FactoryID);
            // The "Cascade" transaction type is sent with the factory ID; only the first returned
            // row is read.
            DataSet ds = request.Save_DS("estationcontainsel_sp", paras);
            if (ds.Tables[0].Rows.Count >= 1)
            {
                // FactoryID is overwritten with the stored, trimmed value, so padding in the
                // caller's ID does not survive a successful load.
                _FactoryID = ds.Tables[0].Rows[0]["FactoryID"].ToString().Trim();
                _FactoryName = ds.Tables[0].Rows[0]["FactoryName"].ToString().Trim();
                _AreaID = ds.Tables[0].Rows[0]["AreaID"].ToString().Trim();
                _StationID = ds.Tables[0].Rows[0]["StationID"].ToString().Trim();
            }
            else
            {
                // No row means the factory does not exist, and the constructor fails instead of
                // returning an empty object.
                throw new Exception("[" + this.GetType().Name + ":" + this.FactoryID + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
        }

        #endregion
    }
}
