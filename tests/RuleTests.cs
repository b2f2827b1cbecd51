/*
 * Checks the order, lease, figure and expense rules of the Bll classes against the database shared
 * by the db collection. Each test seeds clients, products, orders or leases through the DbTest
 * helpers, then checks returned columns, counts or sums. Together the tests pin down several
 * rules: paired search filters give a DataSet with no tables, date filters work only in fixed
 * combinations, and apostrophes in free text come back as typed. They also check that a failing
 * statement in DataBaseDrHelp reaches the caller as a SqlException and leaves its connection
 * closed but reusable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Bll;
using Xunit;

namespace Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    [Collection("db")]
    public class RuleTests : DbTest
    {
        public RuleTests(StandIn standIn) : base(standIn) { }

        [Fact]
        public void SearchWithTwoFiltersGivesNoTable()
        {
            // Some filter pairs make the search return a DataSet with no tables at all, rather
            // than a filtered one: a mobile number with an area, a date with the first flag set,
            // an area with a date in the undispatched list, or that list's first and third dates
            // set together.
            int client = Client("王先生", "13800138000", "东城区");
            Order("N1", client, Product(), Today);
            Assert.Empty(orders.GetOrdersInfo(Unused, Unused, Unused, Unused, "13800138000", "东城区", 0, "", false, false, false, false).Tables);
            Assert.Empty(orders.GetOrdersInfo(Today, Unused, Unused, Unused, "", "", 0, "", true, false, false, false).Tables);
            Assert.Empty(orders.GetAllNotQuOrdersInfo("东城区", Today, Unused, Unused, Unused).Tables);
            Assert.Empty(orders.GetAllNotQuOrdersInfo("", Today, Unused, Today, Unused).Tables);
        }

        [Fact]
        public void CombinedDispatchListPicksByEachFilter()
        {
            int east = Client("王先生", "13800138000", "东城区", "和平里5号"), west = Client("李女士", "13900139000", "西城区", "西单1号");
            int product = Product();
            Order("T1", east, product, Today);
            Order("M1", west, product, March10, tackNumber: 3);
            Order("M2", east, product, March20);
            DateTime march1 = new DateTime(2025, 3, 1), march21 = new DateTime(2025, 3, 21);
            // Each call sets only one filter: a single day, a start date, a from–to range, or
            // none. The expected addresses show which of T1, M1 and M2 each call picks.
            Assert.Equal(new[] { "西单1号" }, Column(orders.GetAllNotQuOrdersInfo("", March10.Date, Unused, Unused, Unused), "c.address"));
            Assert.Equal(new[] { "3" }, Column(orders.GetAllNotQuOrdersInfo("", March10.Date, Unused, Unused, Unused), "o.TACK_NUMBER"));
            Assert.Equal(new[] { "和平里5号", "西单1号" }, Column(orders.GetAllNotQuOrdersInfo("", Unused, march1, Unused, Unused), "c.address"));
            // The range ending at March20.Date leaves out M2, which is dated March20. Widening the
            // range to 21 March takes M2 in, so the end of the range is its date's midnight.
            Assert.Equal(new[] { "西单1号" }, Column(orders.GetAllNotQuOrdersInfo("", Unused, Unused, March10.Date, March20.Date), "c.address"));
            Assert.Equal(new[] { "和平里5号", "西单1号" }, Column(orders.GetAllNotQuOrdersInfo("", Unused, Unused, March10.Date, march21), "c.address"));
            // With no filter set, the list holds a single row, the east client's mobile, although
            // that client has two orders.
            Assert.Equal(new[] { "13800138000" }, Column(orders.GetAllNotQuOrdersInfo("", Unused, Unused, Unused, Unused), "c.mobile"));
        }

        [Fact]
        public void OwedBottleFlagIsDeliveredButNotTaken()
        {
            int client = Client("王先生", "13800138000");
            int product = Product();
            // Only orders that have a delivery person and no tack person get 欠瓶, whether the tack
            // person is left out (A) or empty (B). The staggered minutes fix a newest-first order,
            // which the expected arrays follow from A down to E.
            Order("A", client, product, Today.AddMinutes(4), deli: "张三");
            Order("B", client, product, Today.AddMinutes(3), deli: "张三", tack: "");
            Order("C", client, product, Today.AddMinutes(2), deli: "张三", tack: "李四");
            Order("D", client, product, Today.AddMinutes(1), tack: "李四");
            Order("E", client, product, Today);
            Assert.Equal(new[] { "欠瓶", "欠瓶", "", "", "" }, Column(orders.GetAllNotQuOrdersInfo(), "qian"));
            Assert.Equal(new[] { "欠瓶", "欠瓶", "", "", "" }, Column(orders.GetAllNotQuOrdersInfoByDay(Today), "qian"));
        }

        [Fact]
        public void LeaseRentRoundsItsDays()
        {
            int client = Client("王先生", "13800138000");
            // A runs 30.5 days and B runs 31.5 days at a month_hire of 4. Money is 4 times the
            // rounded day count: 30.5 rounds to 30, giving 120.00, and 31.5 rounds to 32, giving
            // 128.00. So halves go to the even number, while the day column keeps the exact span.
            Add("LEASE", "cli_id,productname,amount,foregift,month_hire,status,inser_data_time,over_data_time", client, "A", 1, 300m, 4m, "退押金", March10, March10.AddDays(30.5));
            Add("LEASE", "cli_id,productname,amount,foregift,month_hire,status,inser_data_time,over_data_time", client, "B", 1, 300m, 4m, "退押金", March20, March20.AddDays(31.5));
            DataSet leases = orders.GetAllLeaseInfo();
            Assert.Equal(new[] { "B", "A" }, Column(leases, "l.productName"));
            Assert.Equal(new[] { "31.12:00:00", "30.12:00:00" }, Column(leases, "day"));
            Assert.Equal(new[] { "128.00", "120.00" }, Column(leases, "money"));
        }

        [Fact]
        public void FigureWindowsAndUnusedDates()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            DateTime march15 = new DateTime(2025, 3, 15), april14 = new DateTime(2025, 4, 14, 8, 0, 0);
            // A, D and B fall within one month of 15 March, while C on 16 April does not, so the
            // month count is 3. Only A and B are paid, so the gathering is 10 + 20 = 30. The day
            // window from 15 March takes A and D. Only A and B have a delivery person, so the
            // range to 15 April midnight counts 2.
            Order("A", client, product, march15.AddHours(10), deli: "张三", paid: 10m, paidAt: march15.AddHours(10));
            Order("B", client, product, april14, deli: "张三", paid: 20m, paidAt: april14);
            Order("C", client, product, new DateTime(2025, 4, 16), paid: 40m, paidAt: new DateTime(2025, 4, 16));
            Order("D", client, product, march15.AddDays(1));

            // The month window runs from the given date one calendar month on; the day window takes in the next midnight.
            Assert.Equal(3, orders.OrderNumber(Unused, march15, Unused, Unused));
            Assert.Equal(30, orders.Gathering(Unused, march15, Unused, Unused));
            Assert.Equal(2, orders.OrderNumber(march15, Unused, Unused, Unused));
            // The range ends at the last date's midnight.
            Assert.Equal(2, orders.DeliveryOrder(Unused, Unused, march15, april14.Date.AddDays(1)));
            Assert.Equal(1, orders.DeliveryOrder(Unused, Unused, march15, april14));
            // Any other mix of set dates gives 0.
            Assert.Equal(0, orders.OrderNumber(march15, march15, Unused, Unused));
            Assert.Equal(0, orders.Gathering(Unused, Unused, march15, Unused));
            Assert.Equal(0, orders.DeliveryOrder(march15, Unused, march15, april14));
            Assert.Equal(0, new ExpenseManage().GetAllExpenses(march15, march15));
        }

        [Fact]
        public void QuotesAreStoredAsTyped()
        {
            string id = Client("王先生", "13800138000").ToString();
            // Every text argument holds an apostrophe. Reading the values back unchanged shows
            // that the quotes neither end the SQL string nor get doubled in the stored text.
            orders.UpdataClientInfo("O'Neil", "138'00", "King's Road", "it's", id);
            using (SqlDataReader reader = orders.GetClientInfo(id))
            {
                Assert.True(reader.Read());
                Assert.Equal("O'Neil", reader.GetString(0));
                Assert.Equal("it's", reader.GetString(3));
            }
            Assert.Equal(new[] { "King's Road" }, Column(orders.GetAllClientInfo("138'00"), "c.address"));
            string order = Order("N1", int.Parse(id), Product(), Today).ToString();
            new ExpenseManage().Tack_bottle("D'Arcy", order);
            orders.UpdateOrder3("O'Hara", order);
            Assert.Equal(new[] { "D'Arcy" }, Column(orders.GetOrdersInfo(), "o.TACK_BOTTLEER"));
            Assert.Equal(new[] { "O'Hara" }, Column(orders.GetOrdersInfo(), "o.DELI_BOTTLEER"));
        }

        [Fact]
        public void HelperErrorPaths()
        {
            // An empty sum is NULL, which RunSqlReturn turns into 0.
            Assert.Equal(0, helper.RunSqlReturn("select sum(price) from PRODUCT"));
            Assert.Equal(0, new ExpenseManage().GetAllExpenses(Unused, Unused));
            // ExecuteScalar gives an empty string when no row comes back.
            Assert.Equal("", orders.GerSingOrderInfo("999"));
            // A bad statement reaches the caller with the connection closed, and the next call still works.
            FieldInfo connection = typeof(DataBaseDrHelp).GetField("sqlconn", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (Action bad in new Action[] { () => helper.RunSql("select * from NO_SUCH_TABLE"), () => helper.RunSqlReturn("select * from NO_SUCH_TABLE"),
                () => helper.GetDs("select * from NO_SUCH_TABLE"), () => helper.GetDs(new DataSet(), "select * from NO_SUCH_TABLE", "T") })
            {
                Assert.Throws<SqlException>(bad);
                Assert.Equal(ConnectionState.Closed, ((SqlConnection)connection.GetValue(helper)).State);
            }
            // PRODUCT is empty in this test, so the count is 0. This call runs after four failures
            // in a row.
            Assert.Equal(0, helper.RunSqlReturn("select count(*) from PRODUCT"));
        }
    }
}
