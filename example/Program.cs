// The business layer against the SQL Server stand-in: puts in an area, a client type, a client and
// a product, places two orders, records a payment and prints what the library reads back.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using Bll;

public static class Program
{
    public static void Main()
    {
        // The library tells an unused date, 1900-1-1, by its short date text.
        CultureInfo culture = new CultureInfo("zh-CN");
        // With this pattern the unused date reads "1900-1-1", the same text as in the tests'
        // culture setup.
        culture.DateTimeFormat.ShortDatePattern = "yyyy-M-d";
        // The default covers threads the library may start later; the next line covers the thread
        // already running.
        CultureInfo.DefaultThreadCurrentCulture = culture;
        Thread.CurrentThread.CurrentCulture = culture;

        DataBaseDrHelp helper = new DataBaseDrHelp();
        helper.ExecuteNonQuery("insert into CLIENT_AREA(name) values(@name)", new[] { new SqlParameter("@name", "东城区") });
        helper.ExecuteNonQuery("insert into CLIENT_TYPE(name) values(@name)", new[] { new SqlParameter("@name", "家庭") });
        // The area and type ids come from max(id), which picks the rows inserted just above.
        helper.ExecuteNonQuery("insert into CLIENT(cli_id,cli_id2,client_name,mobile,address,insert_date_time) values((select max(id) from CLIENT_AREA),(select max(id) from CLIENT_TYPE),@name,@mobile,@address,@time)",
            new[] { new SqlParameter("@name", "王先生"), new SqlParameter("@mobile", "13800138000"), new SqlParameter("@address", "东城区和平里5号"), new SqlParameter("@time", DateTime.Now) });
        helper.ExecuteNonQuery("insert into PRODUCT(name,price) values(@name,@price)", new[] { new SqlParameter("@name", "桶装水"), new SqlParameter("@price", 12.50m) });

        OrdersBll orders = new OrdersBll();
        int clientId, productId;
        decimal price;
        // Column 2 of this row is the client id; area and type names come before it.
        using (SqlDataReader client = orders.GetReader("13800138000"))
        {
            client.Read();
            clientId = Convert.ToInt32(client[2]);
        }
        // Close on OrdersBll closes the reader it handed out; each reader query here is followed
        // by one.
        orders.Close();
        using (SqlDataReader product = orders.GetSingProduct("桶装水"))
        {
            product.Read();
            // Column 0 is the product id and column 1 its price.
            productId = product.GetInt32(0);
            price = product.GetDecimal(1);
        }
        orders.Close();

        // The order number is made from the clock's ticks; the second adds 1 so the two numbers
        // differ even if both calls read the same tick.
        orders.AddOrdersInfo(clientId, productId, "NO" + DateTime.Now.Ticks, "定单已生成，未取瓶", DateTime.Now, 3, price, "有");
        orders.AddOrdersInfo(clientId, productId, "NO" + (DateTime.Now.Ticks + 1), "定单已生成，未取瓶", DateTime.Now, 1, price, "无");
        // Orders come back newest first, so row 0 is the one-bottle order just placed.
        string lastOrder = orders.GetOrdersInfo().Tables[0].Rows[0]["o.id"].ToString();
        // Records 12.50 paid in cash on that order, which owes 1 × 12.50.
        orders.UpdateOrder1(12.50m, DateTime.Now, "现金", lastOrder);

        Console.WriteLine("Orders:");
        foreach (DataRow row in orders.GetOrdersInfo().Tables[0].Rows)
            Console.WriteLine("  {0} {1} {2} {3} x {4} = {5}, paid {6}", row["o.id"], row["c.client_name"], row["p.name"], row["o.price"], row["o.aount"], row["o.cope_money"], row["o.fact_money"]);
        Console.WriteLine("Today's dispatch list:");
        // With no arguments this lists only orders placed today.
        foreach (DataRow row in orders.GetAllNotQuOrdersInfo().Tables[0].Rows)
            Console.WriteLine("  {0} {1} {2} x {3} {4}", row["ca.name"], row["c.address"], row["c.mobile"], row["o.aount"], row["qian"]);
        // Passing the unused date for day, month, range start and range end makes both figures
        // cover today.
        DateTime unused = new DateTime(1900, 1, 1);
        Console.WriteLine("Today's orders: " + orders.OrderNumber(unused, unused, unused, unused));
        Console.WriteLine("Today's takings: " + orders.Gathering(unused, unused, unused, unused));
    }
}
