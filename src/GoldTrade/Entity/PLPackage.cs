/*
 * A package with its item list; it derives from Model.PLPackage, which has the same simple name,
 * so the base and the copy source are written fully qualified.
 */
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class PLPackage : Model.PLPackage
    {
        public PLPackage()
        {
        }
        public PLPackage(Model.PLPackage pLPackage, IList<PLPackageItem> packageitemslist)
        {
            Table.Copy(pLPackage, this);
            Packageitemslist = packageitemslist;
        }

        public IList<PLPackageItem> Packageitemslist { get; set; }
    }
}
