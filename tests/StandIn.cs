using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using Bll;
using SqlServerStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the SQL Server stand-in on a fresh database, in the culture the library expects.</summary>
    public class StandIn : IDisposable
    {
        public const int Port = 14331;
        readonly TdsServer server;
        /// <summary>
        /// A GUID in the name gives each fixture its own database file, which Dispose deletes.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "bll-tests-" + Guid.NewGuid().ToString("N") + ".db");

        public StandIn()
        {
            CultureInfo culture = new CultureInfo("zh-CN");
            culture.DateTimeFormat.ShortDatePattern = "yyyy-M-d";
            CultureInfo.DefaultThreadCurrentCulture = culture;
            // The schema file is read from the test output folder.
            server = new TdsServer(Port, file, Path.Combine(AppContext.BaseDirectory, "schema.sql"));
            server.Start();
        }

        public void Dispose()
        {
            // Pooled client connections are cleared before the server stops, and the file is
            // deleted only after both.
            SqlConnection.ClearAllPools();
            server.Stop();
            File.Delete(file);
        }
    }

    /// <summary>
    /// Binds the "db" collection name to one StandIn, so every test class marked with it shares the
    /// running server.
    /// </summary>
    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<StandIn> { }

    /// <summary>Empties the tables before each test and puts in the rows that no library call adds.</summary>
    public abstract class DbTest
    {
        /// <summary>
        /// The date the library takes as "not set"; passing it for every date filter selects today.
        /// </summary>
        protected static readonly DateTime Unused = new DateTime(1900, 1, 1);
        protected static readonly DateTime March10 = new DateTime(2025, 3, 10, 9, 30, 0);
        protected static readonly DateTime March20 = new DateTime(2025, 3, 20, 15, 0, 0);
        /// <summary>
        /// Today's date with a time of one minute past midnight.
        /// </summary>
        protected static readonly DateTime Today = DateTime.Today.AddMinutes(1);
        /// <summary>
        /// xUnit makes a new test-class instance per test, so each test gets its own library
        /// objects.
        /// </summary>
        protected readonly OrdersBll orders = new OrdersBll();
        protected readonly DataBaseDrHelp helper = new DataBaseDrHelp();

        protected DbTest(StandIn standIn)
        {
            // StandIn sets only the default culture, so the thread running this test takes it here
            // as well.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            // Tables are emptied with referring rows first: orders before clients and products,
            // clients before their areas and types.
            foreach (string table in new[] { "orders", "LEASE", "PRODUCT", "EXPENSES", "EMPLOYEE", "CLIENT", "CLIENT_TYPE", "CLIENT_AREA" })
                helper.RunSql("delete from " + table);
        }

        protected int Add(string table, string columns, params object[] values)
        {
            SqlParameter[] parameters = values.Select((v, i) => new SqlParameter("@p" + i, v ?? DBNull.Value)).ToArray();
            helper.ExecuteNonQuery("insert into " + table + "(" + columns + ") values(" + string.Join(",", parameters.Select(p => p.ParameterName)) + ")", parameters);
            return int.Parse(helper.ExecuteScalar("select max(id) from " + table));
        }

        /// <summary>
        /// Each client gets its own new area and type rows, so two clients in "东城区" point to two
        /// area rows of that name.
        /// </summary>
        protected int Client(string name, string mobile, string area = "东城区", string address = "和平里5号")
        {
            int areaId = Add("CLIENT_AREA", "name", area);
            int typeId = Add("CLIENT_TYPE", "name", "家庭");
            return Add("CLIENT", "cli_id,cli_id2,client_name,mobile,address,insert_date_time", areaId, typeId, name, mobile, address, DateTime.Now);
        }

        protected int Product(string name = "桶装水", decimal price = 10m)
        {
            return Add("PRODUCT", "name,price", name, price);
        }

        /// <summary>
        /// Price is fixed at 10, so cope_money is count × 10; optional values left null are stored
        /// as NULL.
        /// </summary>
        protected int Order(string no, int client, int product, DateTime time, int count = 1, string tack = null, string deli = null,
            decimal? paid = null, DateTime? paidAt = null, int? tackNumber = null, string status = "定单已生成，未取瓶")
        {
            return Add("orders", "no,c_id,pro_id,status,insert_date_time,aount,price,cope_money,TACK_BOTTLEER,DELI_BOTTLEER,fact_money,payment_date_time,TACK_NUMBER",
                no, client, product, status, time, count, 10m, count * 10m, tack, deli, paid, paidAt, tackNumber);
        }

        /// <summary>The values of one column, in row order.</summary>
        protected static List<string> Column(DataSet ds, string column)
        {
            // ToString turns DBNull into empty text, which is why unset columns compare as "".
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToList();
        }

        /// <summary>
        /// Ordinal comparison, so the order does not change with culture.
        /// </summary>
        protected static List<string> Sorted(DataSet ds, string column)
        {
            return Column(ds, column).OrderBy(v => v, StringComparer.Ordinal).ToList();
        }
    }
}
