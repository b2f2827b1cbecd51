/*
 * Loads every client area row into a DataSet, using a new DataBaseDrHelp on each call.
 */
using System.Data;

namespace Bll
{   
    /// <summary>
    /// 客户地区
    /// </summary>
    public class AreaBusniss
    {
        private static readonly string sqlstr = "select * from dbo.CLIENT_AREA";
        public System.Data.DataSet GetAllArea()
        { 
            DataBaseDrHelp dr = new DataBaseDrHelp();
            return dr.GetDs(sqlstr);
        }

    }
}
