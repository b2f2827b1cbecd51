using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Bll;
using Xunit;

namespace Tests
{
    /// <summary>One test for each job in shared/jobs.md.</summary>
    [Collection("db")]
    public class JobTests : DbTest
    {
        /// <summary>
        /// xUnit hands in the shared StandIn, so the server is already running; the base
        /// constructor then empties the tables.
        /// </summary>
        public JobTests(StandIn standIn) : base(standIn) { }

        /// <summary>
        /// Inserts one expense with a fixed use text and an empty memo, and returns its id through
        /// Add's max(id).
        /// </summary>
        int Expense(int employee, decimal price, DateTime time)
        {
            return Add("EXPENSES", "emp_id,expenses_price,ues,insert_date_time,mome", employee, price, "加油", time, "");
        }

        [Fact]
        public void Job01_ListsAreas()
        {
            Add("CLIENT_AREA", "name", "东城区");
            Add("CLIENT_AREA", "name", "西城区");
            // Area rows come back under the plain column name "name", while the order and client
            // queries use alias-prefixed names such as "c.client_name".
            Assert.Equal(new[] { "东城区", "西城区" }, Column(new AreaBusniss().GetAllArea(), "name"));
        }

        [Fact]
        public void Job02_ListsExpensesAllOfADayOfAMonth()
        {
            int employee = Add("EMPLOYEE", "name", "张三");
            int first = Expense(employee, 100m, March10);
            Expense(employee, 50.25m, March20);
            Expense(employee, 30m, new DateTime(2025, 4, 2));
            ExpenseManage expenses = new ExpenseManage();

            // ReturnDataSet takes a day and a month as text; two empty strings list every expense
            // in insert order.
            DataSet all = expenses.ReturnDataSet("", "");
            Assert.Equal(new[] { "100.00", "50.25", "30.00" }, Column(all, "price"));
            // Prices come back with two decimals ("100.00") and times in the yyyy-M-d short
            // pattern with seconds, so 9:30 on March 10 reads "2025-3-10 09:30:00".
            Assert.Equal(new[] { "张三", first.ToString(), "2025-3-10 09:30:00" }, new[] { all.Tables[0].Rows[0]["name"], all.Tables[0].Rows[0]["id"], all.Tables[0].Rows[0]["insert_date_time"] }.Select(v => v.ToString()));
            Assert.Equal(new[] { "100.00" }, Column(expenses.ReturnDataSet("2025-3-10", ""), "price"));
            // A month given as its first day, "2025-3-1", keeps March's 100 and 50.25 and drops
            // the April 2 expense.
            Assert.Equal(new[] { "100.00", "50.25" }, Column(expenses.ReturnDataSet("", "2025-3-1"), "price"));
        }

        [Fact]
        public void Job03_DeletesAnExpense()
        {
            int employee = Add("EMPLOYEE", "name", "张三");
            int gone = Expense(employee, 100m, March10);
            Expense(employee, 30m, March20);
            new ExpenseManage().Delete(gone.ToString());
            Assert.Equal(new[] { "30.00" }, Column(new ExpenseManage().ReturnDataSet("", ""), "price"));
        }

        [Fact]
        public void Job04_TotalsExpensesTodayADayAMonth()
        {
            int employee = Add("EMPLOYEE", "name", "张三");
            Expense(employee, 100m, March10);
            Expense(employee, 50.25m, March20);
            Expense(employee, 20m, Today);
            Expense(employee, 7m, Today);
            ExpenseManage expenses = new ExpenseManage();
            // With both dates Unused the total is for today: 20 + 7 = 27.
            Assert.Equal(27, expenses.GetAllExpenses(Unused, Unused));
            Assert.Equal(100, expenses.GetAllExpenses(March10.Date, Unused));
            // March holds 100 + 50.25 = 150.25, and the call returns the whole number 150.
            Assert.Equal(150, expenses.GetAllExpenses(Unused, new DateTime(2025, 3, 1)));
        }

        [Fact]
        public void Job05_ListsEmployees()
        {
            Add("EMPLOYEE", "name", "张三");
            Add("EMPLOYEE", "name", "李四");
            Assert.Equal(new[] { "张三", "李四" }, Column(new ExpenseManage().GetAllEmplyee(), "name"));
        }

        [Fact]
        public void Job06_RecordsWhoTookAndDeliveredBottles()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            string first = Order("N1", client, product, Today).ToString();
            string second = Order("N2", client, product, Today.AddMinutes(1)).ToString();
            ExpenseManage expenses = new ExpenseManage();
            // The ExpenseManage calls on the first order and UpdateOrder2/UpdateOrder3 on the
            // second fill the same two columns, TACK_BOTTLEER and DELI_BOTTLEER.
            expenses.Tack_bottle("张三", first);
            expenses.Delivery_bottle("李四", first);
            orders.UpdateOrder2("王五", second);
            orders.UpdateOrder3("赵六", second);
            DataSet all = orders.GetOrdersInfo();
            // GetOrdersInfo lists newest first, so N2, placed a minute later, comes before N1.
            Assert.Equal(new[] { "N2", "N1" }, Column(all, "o.no"));
            Assert.Equal(new[] { "王五", "张三" }, Column(all, "o.TACK_BOTTLEER"));
            Assert.Equal(new[] { "赵六", "李四" }, Column(all, "o.DELI_BOTTLEER"));
        }

        [Fact]
        public void Job07_FindsAClientByMobileCountsAndClosesAfterTheQuery()
        {
            int id = Client("王先生", "13800138000", "东城区", "和平里5号");
            Client("李女士", "13900139000");
            SqlDataReader reader = orders.GetReader("13800138000");
            Assert.True(reader.Read());
            // GetReader's row holds, in order, area name, type name, client id, name, mobile and
            // address.
            Assert.Equal(new object[] { "东城区", "家庭", id, "王先生", "13800138000", "和平里5号" }, Enumerable.Range(0, 6).Select(reader.GetValue));
            // GetExcuteScal counts clients with the mobile: 1 for the stored number, 0 for an
            // unknown one.
            Assert.Equal(1, orders.GetExcuteScal("13800138000"));
            Assert.Equal(0, orders.GetExcuteScal("13700000000"));

            // The reader is never disposed here; Close on OrdersBll is what closes the reader it
            // handed out.
            orders.Close();
            Assert.True(reader.IsClosed);
        }

        [Fact]
        public void Job08_ListsClientsAllAndByMobile()
        {
            int first = Client("王先生", "13800138000", "东城区");
            Client("李女士", "13900139000", "西城区");
            DataSet all = orders.GetAllClientInfo();
            Assert.Equal(new[] { "王先生", "李女士" }, Column(all, "c.client_name"));
            Assert.Equal(new[] { "东城区", "西城区" }, Column(all, "ca.name"));
            Assert.Equal(new[] { "家庭", "家庭" }, Column(all, "ct.name"));
            // Given a mobile, GetAllClientInfo narrows to that one client.
            DataSet one = orders.GetAllClientInfo("13800138000");
            Assert.Equal(new[] { first.ToString() }, Column(one, "c.id"));
            Assert.Equal(new[] { "和平里5号" }, Column(one, "c.address"));
        }

        [Fact]
        public void Job09_ReadsAndUpdatesAClient()
        {
            string id = Client("王先生", "13800138000").ToString();
            Client("李女士", "13900139000");
            // The fourth argument goes to a fourth client field, which GetClientInfo returns after
            // name, mobile and address.
            orders.UpdataClientInfo("王大明", "13811112222", "安定门10号", "老客户", id);
            using (SqlDataReader reader = orders.GetClientInfo(id))
            {
                Assert.True(reader.Read());
                Assert.Equal(new object[] { "王大明", "13811112222", "安定门10号", "老客户" }, Enumerable.Range(0, 4).Select(reader.GetValue));
            }
            // Names are compared sorted, so the check does not rest on row order after the update.
            Assert.Equal(new[] { "李女士", "王大明" }, Sorted(orders.GetAllClientInfo(), "c.client_name"));
        }

        [Fact]
        public void Job10_DeletesAClient()
        {
            string gone = Client("王先生", "13800138000").ToString();
            Client("李女士", "13900139000");
            orders.DeleteClient(gone);
            Assert.Equal(new[] { "李女士" }, Column(orders.GetAllClientInfo(), "c.client_name"));
        }

        [Fact]
        public void Job11_AddsALease()
        {
            int client = Client("王先生", "13800138000");
            // The seventh argument is the status shown as "续约"; the eighth does not appear in the
            // listed columns.
            orders.AddLeaseInfo(client, "饮水机", 2, 300m, 5m, March10, "续约", "押金已收");
            DataSet leases = orders.GetAllLeaseInfo();
            DataRow row = leases.Tables[0].Rows[0];
            // An open lease has no end time, so over_data_time, day and money all read as empty
            // text.
            Assert.Equal(new[] { "王先生", "13800138000", "饮水机", "2", "300.00", "5.00", "续约", "2025-3-10 09:30:00", "", "", "" },
                new[] { "c.client_name", "c.mobile", "l.productName", "l.amount", "l.foregift", "l.month_hire", "l.status", "l.inser_data_time", "l.over_data_time", "day", "money" }.Select(c => row[c].ToString()));
        }

        [Fact]
        public void Job12_ListsLeasesWithDaysAndRent()
        {
            int first = Client("王先生", "13800138000"), second = Client("李女士", "13900139000");
            Add("LEASE", "cli_id,productname,amount,foregift,month_hire,status,inser_data_time,over_data_time", first, "饮水机", 1, 300m, 5m, "退押金", March10, March10.AddDays(30));
            Add("LEASE", "cli_id,productname,amount,foregift,month_hire,status,inser_data_time,over_data_time", second, "饮水机", 1, 300m, 6m, "续约", March20, null);
            DataSet all = orders.GetAllLeaseInfo();
            // Leases list newest first: the March 20 lease comes before the March 10 one.
            Assert.Equal(new[] { "李女士", "王先生" }, Column(all, "c.client_name"));
            // day is the span from start to end, shown as TimeSpan text: 30 days reads
            // "30.00:00:00"; the open lease gives "".
            Assert.Equal(new[] { "", "30.00:00:00" }, Column(all, "day"));
            // money is days times month_hire: 30 × 5 = 150.00.
            Assert.Equal(new[] { "", "150.00" }, Column(all, "money"));
            DataSet one = orders.GetSignLeaseInfo("13800138000");
            Assert.Equal(new[] { "王先生" }, Column(one, "c.client_name"));
            Assert.Equal(new[] { "150.00" }, Column(one, "money"));
        }

        [Fact]
        public void Job13_EndsALease()
        {
            int client = Client("王先生", "13800138000");
            string id = Add("LEASE", "cli_id,productname,amount,foregift,month_hire,status,inser_data_time", client, "饮水机", 1, 300m, 5m, "续约", DateTime.Now.AddDays(-10)).ToString();
            // QuitLease sets the status and ends the lease; 10 days at 5 gives the 50.00 below.
            orders.QuitLease(id, "退押金");
            DataRow row = orders.GetSignLeaseInfo("13800138000").Tables[0].Rows[0];
            Assert.Equal("退押金", row["l.status"]);
            Assert.Equal("50.00", row["money"]);
        }

        [Fact]
        public void Job14_DeletesALease()
        {
            int client = Client("王先生", "13800138000");
            string gone = Add("LEASE", "cli_id,productname,amount,foregift,month_hire,status,inser_data_time", client, "饮水机", 1, 300m, 5m, "续约", March10).ToString();
            Add("LEASE", "cli_id,productname,amount,foregift,month_hire,status,inser_data_time", client, "水桶", 1, 300m, 5m, "续约", March20);
            orders.DeleteLease(gone);
            Assert.Equal(new[] { "水桶" }, Column(orders.GetAllLeaseInfo(), "l.productName"));
        }

        [Fact]
        public void Job15_ListsProductsAndFindsOneByName()
        {
            Product("桶装水", 12.5m);
            int id = Product("矿泉水", 2m);
            Assert.Equal(new[] { "桶装水", "矿泉水" }, Column(orders.GetAllProduct(), "name"));
            using (SqlDataReader reader = orders.GetSingProduct("矿泉水"))
            {
                Assert.True(reader.Read());
                // GetSingProduct returns the id in column 0 and the price in column 1, one row per
                // name.
                Assert.Equal(id, reader.GetInt32(0));
                Assert.Equal(2.00m, reader.GetDecimal(1));
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void Job16_PlacesAnOrder()
        {
            int client = Client("王先生", "13800138000"), product = Product("桶装水", 12.5m);
            // AddOrdersInfo returns 1, the rows it inserted.
            Assert.Equal(1, orders.AddOrdersInfo(client, product, "N1", "定单已生成，未取瓶", March10, 3, 12.5m, "有"));
            Assert.Equal(1, orders.AddOrdersInfo(client, product, "N2", "定单已生成，未取瓶", March20, 2, 10m, "无"));
            DataSet all = orders.GetOrdersInfo();
            Assert.Equal(new[] { "N2", "N1" }, Column(all, "o.no"));
            // cope_money is count times price: 2 × 10 = 20.00 for N2 and 3 × 12.5 = 37.50 for N1.
            Assert.Equal(new[] { "20.00", "37.50" }, Column(all, "o.cope_money"));
            Assert.Equal(new[] { "定单已生成，未取瓶" }, Column(orders.GetOrdersInfo("定单已生成，未取瓶"), "o.status").Distinct());
        }

        [Fact]
        public void Job17_ListsAllOrdersAsDataSetAndReader()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            Order("N1", client, product, March10, 2);
            Order("N2", client, product, March20, 3);
            DataRow newest = orders.GetOrdersInfo().Tables[0].Rows[0];
            // An unpaid order shows fact_money as empty text.
            Assert.Equal(new[] { "N2", "王先生", "13800138000", "东城区", "和平里5号", "桶装水", "10.00", "3", "30.00", "", "2025-3-20 15:00:00" },
                new[] { "o.no", "c.client_name", "c.mobile", "ca.name", "c.address", "p.name", "o.price", "o.aount", "o.cope_money", "o.fact_money", "o.insert_date_time" }.Select(c => newest[c].ToString()));
            // GetAllOrdersInfo gives the same newest-first order through a reader with the plain
            // column name "no".
            using (SqlDataReader reader = orders.GetAllOrdersInfo())
            {
                Assert.True(reader.Read());
                Assert.Equal("N2", reader["no"]);
                Assert.True(reader.Read());
                Assert.Equal("N1", reader["no"]);
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void Job18_OrdersByStatusAndChangingIt()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            Order("N1", client, product, March10, status: "已送达");
            string second = Order("N2", client, product, March20, status: "已取瓶").ToString();
            Order("N3", client, product, Today, status: "定单已生成，未取瓶");
            Assert.Equal(new[] { "N1" }, Column(orders.GetOrdersInfo("已送达"), "o.no"));
            // With two statuses, orders in either one are returned.
            Assert.Equal(new[] { "N2", "N1" }, Column(orders.GetOrdersInfo("已送达", "已取瓶"), "o.no"));
            orders.EiditOrder("已送达", second);
            Assert.Equal(new[] { "N2", "N1" }, Column(orders.GetOrdersInfo("已送达"), "o.no"));
            Assert.Equal(new[] { "已送达", "已送达" }, Column(orders.GetOrdersInfo("已送达"), "o.status"));
        }

        [Fact]
        public void Job19_DeletesAnOrder()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            string gone = Order("N1", client, product, March10).ToString();
            Order("N2", client, product, March20);
            orders.DeleteOrder(gone);
            Assert.Equal(new[] { "N2" }, Column(orders.GetOrdersInfo(), "o.no"));
        }

        [Fact]
        public void Job20_RecordsAPaymentAndReadsTheAmountDue()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            string paid = Order("N1", client, product, March10, 3).ToString();
            Order("N2", client, product, March20, 2);
            // UpdateOrder1 takes the amount paid, payment time, payment way and order id.
            orders.UpdateOrder1(25.5m, March20, "现金", paid);
            // GerSingOrderInfo returns the amount due as text: 3 × 10 = "30.00".
            Assert.Equal("30.00", orders.GerSingOrderInfo(paid));
            // Row 1 is N1, because N2 is newer and comes first.
            DataRow row = orders.GetOrdersInfo().Tables[0].Rows[1];
            Assert.Equal(new[] { "N1", "25.50", "2025-3-20 15:00:00" }, new[] { row["o.no"], row["o.fact_money"], row["o.payment_date_time"] });
            // The other order was never paid, so its fact_money stays DBNull.
            Assert.Equal(DBNull.Value, orders.GetOrdersInfo().Tables[0].Rows[0]["o.fact_money"]);
        }

        [Fact]
        public void Job21_RecordsBottlesPickedUp()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            string first = Order("N1", client, product, March10).ToString();
            Order("N2", client, product, March20);
            orders.UpdateOrder4(4, first);
            // The twelve-argument form with every filter unused or empty returns all orders; N2
            // comes first and its TACK_NUMBER was never set.
            DataSet all = orders.GetOrdersInfo(Unused, Unused, Unused, Unused, "", "", 0, "", false, false, false, false);
            Assert.Equal(new[] { "", "4" }, Column(all, "o.TACK_NUMBER"));
        }

        [Fact]
        public void Job22_OrderFigures()
        {
            int client = Client("王先生", "13800138000"), product = Product();
            Order("T1", client, product, Today, 3, deli: "张三", paid: 30m, paidAt: Today);
            Order("T2", client, product, Today);
            Order("M1", client, product, March10, deli: "李四", paid: 20m, paidAt: March10);
            Order("M2", client, product, March20, paid: 15m, paidAt: March20.AddDays(1));
            DateTime march1 = new DateTime(2025, 3, 1), march10 = March10.Date, march21 = new DateTime(2025, 3, 21), march22 = march21.AddDays(1);

            // The four dates are day, month, range start and range end. All Unused counts today's
            // T1 and T2 (2); March 10 counts M1; March as a month and March 10–21 count M1 and M2.
            Assert.Equal(new[] { 2, 1, 2, 2 }, new[] { orders.OrderNumber(Unused, Unused, Unused, Unused), orders.OrderNumber(march10, Unused, Unused, Unused),
                orders.OrderNumber(Unused, march1, Unused, Unused), orders.OrderNumber(Unused, Unused, march10, march21) });
            // DeliveryOrder counts only orders with a delivery person: T1 today, and M1 in each
            // March filter, since M2 has none.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { orders.DeliveryOrder(Unused, Unused, Unused, Unused), orders.DeliveryOrder(march10, Unused, Unused, Unused),
                orders.DeliveryOrder(Unused, march1, Unused, Unused), orders.DeliveryOrder(Unused, Unused, march10, march21) });
            // Gathering sums paid amounts by payment date: today T1's 30; March 21 gives M2's 15,
            // though M2 was ordered March 20; March, and March 10–22, give 20 + 15 = 35.
            Assert.Equal(new[] { 30, 15, 35, 35 }, new[] { orders.Gathering(Unused, Unused, Unused, Unused), orders.Gathering(march21, Unused, Unused, Unused),
                orders.Gathering(Unused, march1, Unused, Unused), orders.Gathering(Unused, Unused, march10, march22) });
            // Today's orders owe 30 (T1) and 10 (T2), and only T1's 30 is returned.
            Assert.Equal(30, orders.ToDayCopeMoney());
        }

        [Fact]
        public void Job23_DispatchLists()
        {
            int east = Client("王先生", "13800138000", "东城区", "和平里5号"), west = Client("李女士", "13900139000", "西城区", "西单1号");
            int product = Product();
            Order("T1", east, product, Today, deli: "张三");
            Order("M1", west, product, March10);
            Order("M2", east, product, March20);

            // With no arguments only today's order T1 is listed.
            DataSet today = orders.GetAllNotQuOrdersInfo();
            Assert.Equal(new[] { "和平里5号" }, Column(today, "c.address"));
            Assert.Equal(new[] { "欠瓶" }, Column(today, "qian"));
            // Filtered by area name, the east client's two orders, T1 and M2, each with one
            // bottle.
            Assert.Equal(new[] { "1", "1" }, Column(orders.GetAllNotQuOrdersInfo("东城区"), "o.aount"));
            Assert.Equal(new[] { "东城区", "东城区" }, Column(orders.GetAllNotQuOrdersInfo("东城区"), "ca.name"));
            Assert.Equal(new[] { "西单1号" }, Column(orders.GetAllNotQuOrdersInfoByDay(March10), "c.address"));
            Assert.Equal(new[] { "和平里5号", "西单1号" }, Column(orders.GetAllNotQuOrdersInfoByMonth(new DateTime(2025, 3, 1)), "c.address"));
            Assert.Equal(new[] { "和平里5号", "西单1号" }, Column(orders.GetAllNotQuOrdersInfoByTimeArea(March10, new DateTime(2025, 3, 21)), "c.address"));
            // The month list is newest first: M2 before M1.
            Assert.Equal(new[] { "2025-3-20 15:00:00", "2025-3-10 09:30:00" }, Column(orders.GetAllNotQuOrdersInfoByMonth(new DateTime(2025, 3, 1)), "o.insert_date_time"));
            // An area with every date Unused returns the east client's orders, not just today's.
            Assert.Equal(new[] { "13800138000", "13800138000" }, Column(orders.GetAllNotQuOrdersInfo("东城区", Unused, Unused, Unused, Unused), "c.mobile"));
        }

        [Fact]
        public void Job24_OrdersOfOneArea()
        {
            int east = Client("王先生", "13800138000", "东城区"), west = Client("李女士", "13900139000", "西城区");
            int product = Product();
            Order("E1", east, product, March10);
            Order("W1", west, product, March20);
            Order("E2", east, product, Today);
            // E1 and E2 belong to the east client and come back newest first; W1 is left out.
            Assert.Equal(new[] { "E2", "E1" }, Column(orders.GetOrdersInfoByArea("东城区"), "o.no"));
        }

        [Fact]
        public void Job25_SearchesOrdersByOneFilter()
        {
            int east = Client("王先生", "13800138000", "东城区", "和平里5号"), west = Client("李女士", "13900139000", "西城区", "西单1号");
            int product = Product();
            Order("N1", east, product, Today);
            Order("N2", west, product, March10, tack: "张三", deli: "李四", paid: 0m, paidAt: March10);
            Order("N3", west, product, March20, deli: "李四", paid: 10m, paidAt: March20, tackNumber: 2);
            Order("N4", west, product, March20.AddDays(1), tack: "张三", deli: "李四", paid: 10m, paidAt: March20, tackNumber: 0);

            Assert.Equal(new[] { "N1" }, Search(area: "东城区"));
            Assert.Equal(new[] { "N2" }, Search(day: March10.Date));
            Assert.Equal(new[] { "N2", "N3", "N4" }, Search(month: new DateTime(2025, 3, 1)));
            // N4 is on March 21 at 15:00, past the end date's midnight, so the range keeps only N2
            // and N3.
            Assert.Equal(new[] { "N2", "N3" }, Search(start: March10.Date, end: new DateTime(2025, 3, 21)));
            Assert.Equal(new[] { "N1" }, Search(mobile: "13800138000"));
            Assert.Equal(new[] { "N2", "N3", "N4" }, Search(address: "西单1号"));
            // An order age of 7 days keeps the three March orders and drops today's N1.
            Assert.Equal(new[] { "N2", "N3", "N4" }, Search(dayNumber: 7));
            // N1 is the only order with no delivery person and no payment.
            Assert.Equal(new[] { "N1" }, Search(notDelivery: true));
            Assert.Equal(new[] { "N1" }, Search(notMoney: true));
            // N2 paid 0 against 10 due; N3 and N4 paid their full 10.
            Assert.Equal(new[] { "N2" }, Search(qianMoney: true));
            // N3 is the only order with a nonzero TACK_NUMBER (2); N4 has 0 and the others none.
            Assert.Equal(new[] { "N3" }, Search(qianBottle: true));
            Assert.Equal(new[] { "N1", "N2", "N3", "N4" }, Search());
        }

        [Fact]
        public void Job26_HelperCalls()
        {
            Product("桶装水", 12.5m);
            Product("矿泉水", 2m);
            Assert.Equal(new[] { "桶装水", "矿泉水" }, Column(helper.GetDs("select name from PRODUCT order by id"), "name"));
            DataSet mine = new DataSet();
            // Both calls fill the same named table of the caller's DataSet, so its rows add up
            // across calls: one product from each.
            helper.GetDs(mine, "select name from PRODUCT where price > 10", "Products");
            helper.GetDs(mine, "select name from PRODUCT where price < 10", "Products");
            Assert.Equal(new[] { "桶装水", "矿泉水" }, mine.Tables["Products"].Rows.Cast<DataRow>().Select(r => r["name"]));
            // GetTable keeps price as a decimal, 12.50, not as text.
            Assert.Equal(12.50m, helper.GetTable("select price from PRODUCT order by id").Rows[0]["price"]);
            using (SqlDataReader reader = helper.GetSqlDataReader("select name from PRODUCT order by id desc"))
            {
                Assert.True(reader.Read());
                Assert.Equal("矿泉水", reader.GetString(0));
            }
            helper.RunSql("update PRODUCT set price = 3 where name = '矿泉水'");
            // RunSqlReturn gives the count query's value, 2.
            Assert.Equal(2, helper.RunSqlReturn("select count(*) from PRODUCT"));
            // ExecuteNonQuery returns the rows changed, both products.
            Assert.Equal(2, helper.ExecuteNonQuery("update PRODUCT set price = price + @more", new[] { new SqlParameter("@more", 1m) }));
            // The price went 2 → 3 through RunSql and → 4 here; ExecuteScalar returns it as text,
            // "4.00".
            Assert.Equal("4.00", helper.ExecuteScalar("select price from PRODUCT where name = '矿泉水'"));
        }

        /// <summary>
        /// Every argument defaults to off, so each call sets just the one filter named.
        /// </summary>
        string[] Search(string area = "", DateTime? day = null, DateTime? month = null, DateTime? start = null, DateTime? end = null, string mobile = "",
            int dayNumber = 0, string address = "", bool notDelivery = false, bool notMoney = false, bool qianMoney = false, bool qianBottle = false)
        {
            // Missing dates become Unused, the library's marker for a date filter left off.
            DataSet found = orders.GetOrdersInfo(day ?? Unused, month ?? Unused, start ?? Unused, end ?? Unused, mobile, area, dayNumber, address, notDelivery, notMoney, qianMoney, qianBottle);
            // Order numbers are sorted ordinally, so assertions do not rest on the library's row
            // order.
            return Sorted(found, "o.no").ToArray();
        }
    }
}
