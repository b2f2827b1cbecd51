/*
 * Reads and writes client, lease, product and order rows in SQL Server. Each method builds one SQL
 * statement and runs it through a new DataBaseDrHelp, or, for the two inserts, through a
 * parameterized SqlCommand on its own connection. It returns nothing, a count, a scalar, an open
 * SqlDataReader or a DataSet. The list methods copy reader values by position into a new DataTable
 * whose String columns are named after the SQL expressions, so a select list and its copy loop
 * must always change together. String arguments are spliced into the SQL text through SafeSql,
 * while dates and numbers go in as culture-formatted text. The reader methods store their helper
 * in readerHelper so that the caller can read the returned reader and then call Close, and many
 * filters treat "", 0, false and the 1900-1-1 date as unset.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace Bll
{
    /// <summary>
    /// Instance state is the query text held in fields and the single readerHelper reference, which
    /// links the reader-returning methods to Close. The other database methods create a fresh
    /// DataBaseDrHelp or SqlConnection on each call and keep nothing between calls. The fields are
    /// initialized when an instance is constructed. That includes sqlcmd9, so the date inside it is
    /// the construction day, not the day of the later call that uses it.
    /// </summary>
    public class OrdersBll
    {
        /// <summary>
        /// The inline queries in the methods repeat sqlcmd1 and sqlcmd4 with the mobile quoted
        /// through SafeSql.
        /// </summary>
        private string sqlcmd1 = "select ca.name,ct.name,c.id,c.client_name,c.mobile,c.address from CLIENT c inner join CLIENT_AREA ca on c.cli_id = ca.id inner join CLIENT_TYPE ct on ct.id = c.cli_id2 where c.mobile=";

        /// <summary>
        /// The text stops right after the equals sign, so whatever is appended must be a complete
        /// quoted value. GetExcuteScal writes the same count inline, with the quotes and SafeSql in
        /// place, so the two must be kept alike if the joins change.
        /// </summary>
        private string sqlcmd4 = "select count(*) from CLIENT c inner join CLIENT_AREA ca on c.cli_id = ca.id inner join CLIENT_TYPE ct on ct.id = c.cli_id2 where c.mobile = ";

        /// <summary>
        /// Seven columns in this exact order: id, client name, area name, type name, mobile,
        /// address and insert time. GetAllClientInfo copies them by positions 0 to 6. Adding,
        /// removing or moving a column here shifts every value after it in that loop, and the names
        /// already in the table would then receive the wrong fields.
        /// </summary>
        private string sqlcmd2 = "select c.id,c.client_name,ca.name,ct.name,c.mobile,c.address,c.insert_date_time from CLIENT c inner join CLIENT_AREA ca on c.cli_id = ca.id inner join CLIENT_TYPE ct on ct.id = c.cli_id2";

        //包商信息
        private string sqlcmd3 = "SELECT l.id,c.client_name,c.mobile,l.productName,l.amount,l.foregift,l.month_hire,l.status,l.inser_data_time,l.over_data_time FROM dbo.LEASE l inner join dbo.CLIENT c on l.cli_id = c.id order by inser_data_time desc";
        /// <summary>
        /// select * gives GetAllProduct whatever columns PRODUCT has, in table order. The returned
        /// DataSet's shape therefore follows the table definition, not any column list in this
        /// class, and a column added to PRODUCT appears in the result with no code change.
        /// </summary>
        private string sqlcmd5 = "select * from dbo.PRODUCT";

        private static string newOrderStatus = "定单已生成，未取瓶";

        // The helper whose connection stands behind the last open reader handed out; Close() closes it.
        private DataBaseDrHelp readerHelper;

        #region 定单管理专区

        /// <summary>
        /// Eighteen columns, newest order first. GetOrdersInfo() copies only positions 0 to 14. The
        /// all-filters-empty branch of the twelve-argument GetOrdersInfo copies all eighteen, and
        /// GetAllOrdersInfo hands them out on an open reader. Inserting or moving a column shifts
        /// the positions all three of them read.
        /// </summary>
        private string sqlcmd7 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id order by o.insert_date_time desc";


        //获取所有用户的中的订单
        private string sqlcmd9 = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id  where o.insert_date_time between '" + DateTime.Now.ToShortDateString() + "' and dateadd(d,1,'" + DateTime.Now.ToShortDateString() + "') order by o.insert_date_time desc";



        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeSql(string value)
        {
            // Doubles each single quote so the value stays one SQL string literal. For example,
            // O'Neil becomes O''Neil. A null value stays null, and concatenating null adds
            // nothing, so it compares against ''.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 用户处理子系统
        /// <summary>
        /// 根据手机查询
        /// </summary>
        /// <param name="moblie"></param>
        /// <returns></returns>
        public SqlDataReader GetReader(string moblie)
        {
            // Storing the helper in readerHelper before the query runs is what lets Close() reach
            // the connection behind the reader returned here. Only one helper is held at a time.
            // Calling this or another reader method again before Close replaces the reference, and
            // Close then acts on the newer helper alone.
            DataBaseDrHelp dr = readerHelper = new DataBaseDrHelp();
            // Returns an open reader. The caller reads columns in this order: area, type, id,
            // name, mobile, address. The caller then closes the reader.
            return dr.GetSqlDataReader("select ca.name,ct.name,c.id,c.client_name,c.mobile,c.address from CLIENT c inner join CLIENT_AREA ca on c.cli_id = ca.id inner join CLIENT_TYPE ct on ct.id = c.cli_id2 where c.mobile='" + SafeSql(moblie) + "'");
        }

        /// <summary>
        /// 查询后关闭
        /// </summary>
        public void Close()
        {
            // There is nothing to close until GetReader, GetSingProduct, GetAllOrdersInfo or
            // GetClientInfo has run on this instance. The field is not cleared after closing, so a
            // second Close calls Close on the same helper again rather than doing nothing.
            if (readerHelper != null)
                readerHelper.Close();
        }

        /// <summary>
        /// Uses the same joins and mobile filter as GetReader. A count of 0 therefore means
        /// GetReader would return a reader with no rows, and a count above 1 means several clients
        /// share the number and GetReader would return one row for each. The helper here is local
        /// and is not stored in readerHelper, so no Close call is needed afterwards.
        /// </summary>
        public int GetExcuteScal(string moblie)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // Counts clients with this mobile through the same joins as GetReader. A client whose
            // area or type row is missing is not counted.
            return dr.RunSqlReturn("select count(*) from CLIENT c inner join CLIENT_AREA ca on c.cli_id = ca.id inner join CLIENT_TYPE ct on ct.id = c.cli_id2 where c.mobile = '" + SafeSql(moblie) + "'");
        }

        /// <summary>
        /// 包商信息
        /// </summary>
        /// <param name="cli_id">客户的id</param>
        /// <param name="productname">产品名称</param>
        /// <param name="amount">数量</param>
        /// <param name="foregift">押金</param>
        /// <param name="month_hire">月租费</param>
        /// <param name="inser_data_time">开始时间</param>
        /// <param name="status">状态：续约，退押金，废除</param>
        /// <param name="mome">备注</param>
        public void AddLeaseInfo(int cli_id, string productname, int amount, decimal foregift, decimal month_hire, DateTime inser_data_time, string status, string mome)
        {
            // All eight values travel as typed SqlParameters rather than spliced text, so SafeSql
            // plays no part here and quotes in the product name or remark are stored as typed.
            // OVER_DATA_TIME is not in the column list. The lease lists treat a lease as running
            // for as long as that column reads back empty, and QuitLease is the method here that
            // sets it.
            string Sqlcmd1 = "insert into LEASE(cli_id,productname,amount,foregift,month_hire,inser_data_time,status,mome) values(@cli_id,@productname,@amount,@foregift,@month_hire,@inser_data_time,@status,@mome)";
            // The using block disposes the connection when the insert finishes or throws. There is
            // no catch, so a SqlException from Open or ExecuteNonQuery goes straight to the
            // caller, and no lease row is added in that case.
            using (SqlConnection sqlConnection = new SqlConnection(DataBaseDrHelp.strConn))
            {
                sqlConnection.Open();
                SqlCommand sqlCommand = new SqlCommand(Sqlcmd1, sqlConnection);
                // cli_id is stored as given, with no check here. Both lease lists reach the client
                // through an inner join on it. A cli_id with no CLIENT row is stored, but the
                // lease never appears in GetAllLeaseInfo or GetSignLeaseInfo.
                sqlCommand.Parameters.Add("@cli_id", SqlDbType.Int).Value = cli_id;
                // SqlParameter cuts a string longer than its Size before sending it. A product
                // name over 10 characters is stored as its first 10.
                sqlCommand.Parameters.Add("@productname", SqlDbType.VarChar, 10).Value = productname;
                // amount is stored and shown in the lists, but it does not enter the computed
                // rent. Money in the lease lists comes only from month_hire and the rounded day
                // count, so 2 items at a month_hire of 5 for 30 days still show 150.
                sqlCommand.Parameters.Add("@amount", SqlDbType.Int).Value = amount;
                sqlCommand.Parameters.Add("@foregift", SqlDbType.Decimal).Value = foregift;
                sqlCommand.Parameters.Add("@month_hire", SqlDbType.Decimal).Value = month_hire;
                // The start time comes from the caller, not the database clock. The lease lists
                // measure rental days from this value to the end time QuitLease writes. A start
                // time later than the eventual end time gives a negative day count and a negative
                // rent.
                sqlCommand.Parameters.Add("@inser_data_time", SqlDbType.DateTime).Value = inser_data_time;
                // status and mome are cut to 50 characters by the same Size rule that applies to
                // the product name, so longer text is stored shortened without an error.
                sqlCommand.Parameters.Add("@status", SqlDbType.VarChar, 50).Value = status;
                sqlCommand.Parameters.Add("@mome", SqlDbType.VarChar, 50).Value = mome;
                // The row count from ExecuteNonQuery is dropped. The method returns void, so a
                // caller learns of a failed insert only through an exception and cannot tell how
                // many rows were written.
                sqlCommand.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// 客户信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllClientInfo()
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // Each call returns a new DataSet holding exactly one table, named Client, whether or
            // not any client rows were found.
            DataSet returnValue = new DataSet();
            // The reader is disposed when the block ends, including when copying a row throws
            // partway through. In that case the exception leaves the method and no DataSet is
            // returned.
            using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd2))
            {
                DataTable dt = new DataTable("Client");
                // Columns are added with ct.name before ca.name, but values are assigned by name,
                // so each cell holds the right field. Only the column order of the table differs
                // from the select list.
                dt.Columns.Add(new DataColumn("c.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("ct.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.insert_date_time", System.Type.GetType("System.String")));


                // With no matching rows the loop never runs. The method still returns a Client
                // table that has its seven columns and no rows, so callers can bind it without
                // checking Tables.Count.
                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();

                    // The select list has two columns both called name, one from CLIENT_AREA and
                    // one from CLIENT_TYPE, and only their position tells them apart: 2 is the
                    // area and 3 the type. Every table column is typed String, so the id and the
                    // insert time are held as text in the result.
                    dRow["c.id"] = dReader[0];
                    dRow["c.client_name"] = dReader[1];
                    dRow["ca.name"] = dReader[2];
                    dRow["ct.name"] = dReader[3];
                    dRow["c.mobile"] = dReader[4];
                    dRow["c.address"] = dReader[5];
                    dRow["c.insert_date_time"] = dReader[6];

                    dt.Rows.Add(dRow);
                }
                // The table is added to the DataSet only after the last row is read. A failed read
                // or conversion inside the loop therefore leaves nothing half-built behind for the
                // caller.
                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }

        /// <summary>
        ///根据手机类型得到客户信息2009-06-30
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllClientInfo(String mobile)
        {
            // Builds the same seven-column Client table as the parameterless overload and fills it
            // by the same positions. Only the where clause on mobile differs, so the column list
            // and copy loop here must stay identical to the other overload's.
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();
            // An unknown mobile gives a Client table with no rows. A number shared by several
            // clients gives one row for each of them, in no set order, because this query has no
            // order by clause.
            using (SqlDataReader dReader = dr.GetSqlDataReader("select c.id,c.client_name,ca.name,ct.name,c.mobile,c.address,c.insert_date_time from CLIENT c inner join CLIENT_AREA ca on c.cli_id = ca.id inner join CLIENT_TYPE ct on ct.id = c.cli_id2 where mobile = '" + SafeSql(mobile) + "'"))
            {
                DataTable dt = new DataTable("Client");
                dt.Columns.Add(new DataColumn("c.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                // As in the other overload, the table lists the type name before the area name.
                // This only changes the column order seen by a bound grid, not which value lands
                // in which cell.
                dt.Columns.Add(new DataColumn("ct.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.insert_date_time", System.Type.GetType("System.String")));


                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();

                    // Positions 0 to 6 follow the inline select list above, which matches sqlcmd2
                    // column for column. Index 2 is the area name and index 3 the type name.
                    dRow["c.id"] = dReader[0];
                    dRow["c.client_name"] = dReader[1];
                    dRow["ca.name"] = dReader[2];
                    dRow["ct.name"] = dReader[3];
                    dRow["c.mobile"] = dReader[4];
                    dRow["c.address"] = dReader[5];
                    dRow["c.insert_date_time"] = dReader[6];

                    dt.Rows.Add(dRow);
                }
                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }
        /// <summary>
        /// 包商信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllLeaseInfo()
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();
            // sqlcmd3 orders leases by start time, newest first, and joins CLIENT with an inner
            // join. A lease whose cli_id matches no client row is absent from the list entirely,
            // not shown with blank client fields.
            using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd3))
            {
                // Ten columns mirror the query. The last two, day and money, are not stored
                // anywhere in the database and are worked out for each row inside the loop below.
                DataTable dt = new DataTable("LeaseInfo");
                dt.Columns.Add(new DataColumn("l.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.productName", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.amount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.foregift", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.month_hire", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.status", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.inser_data_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.over_data_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("day", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("money", System.Type.GetType("System.String")));

                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();

                    // Positions follow sqlcmd3's select list, from 0 (lease id) to 9 (end time).
                    // GetSignLeaseInfo uses the same order in its inline query and its loop, so a
                    // change in one place needs the same change in the other.
                    dRow["l.id"] = dReader[0];
                    dRow["c.client_name"] = dReader[1];
                    dRow["c.mobile"] = dReader[2];
                    dRow["l.productName"] = dReader[3];
                    dRow["l.amount"] = dReader[4];
                    dRow["l.foregift"] = dReader[5];
                    dRow["l.month_hire"] = dReader[6];
                    dRow["l.status"] = dReader[7];
                    dRow["l.inser_data_time"] = dReader[8];
                    dRow["l.over_data_time"] = dReader[9];
                    // The end and start times are turned into text once. The empty check and the
                    // later Convert.ToDateTime calls then both work on the current culture's
                    // rendering, which parses back under that same culture.
                    string overtime = dReader[9].ToString();

                    string inser = dReader[8].ToString();
                    // month_hire must not be NULL. Convert.ToDecimal throws on DBNull, which ends
                    // the read for the whole list.
                    decimal month_hire = Convert.ToDecimal(dReader[6]);

                    // A NULL end time reads back as "", because DBNull's text is empty. Such a
                    // lease is still running, so day and money stay blank. Once QuitLease has
                    // written an end time, the rent is calculated.
                    if (overtime != "")
                    {
                        // The "day" cell gets the TimeSpan's text, for example "30.00:00:00" for a
                        // 30-day lease. The rent below is worked out from the same difference.
                        dRow["day"] = Convert.ToDateTime(overtime) - Convert.ToDateTime(inser);
                        // Convert.ToDateTime throws on empty text, so a lease that has an end time
                        // must also have a start time. A NULL start would stop the whole list at
                        // this point. An end time earlier than the start gives a negative
                        // TimeSpan, so both day and money come out negative.
                        TimeSpan ts1 = Convert.ToDateTime(overtime) - Convert.ToDateTime(inser);
                        // TotalDays keeps the fractional part. For example, 30 days and 12 hours
                        // gives 30.5 here, which the conversion below turns into a whole number of
                        // days before multiplying.
                        double day = ts1.TotalDays;
                        // Rent is whole days times month_hire. Convert.ToInt32 rounds TotalDays to
                        // the nearest integer, and exact halves go to the even neighbour. For
                        // example, 30.5 days becomes 30 and 31.5 becomes 32. With month_hire 5, a
                        // 30-day lease gives 150.
                        dRow["money"] = Convert.ToInt32(day) * month_hire;
                    }
                    else
                    {
                        // Running leases get empty text, not DBNull, in both computed cells.
                        // Callers therefore see "" in day and money for any lease without an end
                        // time, while the copied database columns may still hold DBNull.
                        dRow["day"] = "";
                        dRow["money"] = "";
                    }

                    // A row is added only after its computed cells are set. A conversion error on
                    // any one lease stops the loop, and the caller gets the exception instead of a
                    // partial list.
                    dt.Rows.Add(dRow);
                }

                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }

        /// <summary>
        /// 包商退租
        /// </summary>
        /// <returns></returns>
        public void QuitLease(string id, string status)
        {
            // Does not look at the lease's current status or end time. Calling it again on an
            // ended lease replaces the end time with the new current time, which lengthens the day
            // count and raises the computed rent. The id is matched as a quoted literal, and an id
            // that matches no row changes nothing.
            DataBaseDrHelp dr = new DataBaseDrHelp();

            // The end time is the current local time, written as culture-formatted text. From then
            // on the lease lists show day and money for this row.
            dr.RunSql("update LEASE set status = '" + SafeSql(status) + "',OVER_DATA_TIME ='" + DateTime.Now + "' where id = '" + SafeSql(id) + "'");
        }

        /// <summary>
        /// /// 包商信息
        /// </summary>
        /// <returns></returns>
        /// <param name="mobile"></param>
        /// <return></return>
        public DataSet GetSignLeaseInfo(string mobile)
        {
            // Builds the same twelve-column LeaseInfo table as GetAllLeaseInfo and computes day
            // and money the same way, but from an inline query filtered by mobile. The two methods
            // share a column order and a rent rule, so they must change together.
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet ds = new DataSet();
            // Leases of clients with this mobile. The rows are not ordered, unlike
            // GetAllLeaseInfo.
            string sqlcmd = "SELECT l.id,c.client_name,c.mobile,l.productName,l.amount,l.foregift,l.month_hire,l.status,l.inser_data_time,l.over_data_time FROM dbo.LEASE l inner join dbo.CLIENT c on l.cli_id = c.id where c.mobile ='" + SafeSql(mobile) + "'";
            // Because of the inner join, both a mobile with no client and a client with no leases
            // give an empty LeaseInfo table. A mobile shared by several clients returns the leases
            // of all of them together.
            using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd))
            {
                DataTable dt = new DataTable("LeaseInfo");
                dt.Columns.Add(new DataColumn("l.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.productName", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.amount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.foregift", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.month_hire", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.status", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.inser_data_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("l.over_data_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("day", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("money", System.Type.GetType("System.String")));


                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();

                    // Same positional copy as in GetAllLeaseInfo, from 0 (lease id) through 9 (end
                    // time). Only the query that feeds the reader differs.
                    dRow["l.id"] = dReader[0];
                    dRow["c.client_name"] = dReader[1];
                    dRow["c.mobile"] = dReader[2];
                    dRow["l.productName"] = dReader[3];
                    dRow["l.amount"] = dReader[4];
                    dRow["l.foregift"] = dReader[5];
                    dRow["l.month_hire"] = dReader[6];
                    dRow["l.status"] = dReader[7];
                    dRow["l.inser_data_time"] = dReader[8];
                    dRow["l.over_data_time"] = dReader[9];
                    string overtime = dReader[9].ToString();
                    string inser = dReader[8].ToString();
                    // month_hire must not be NULL here either. Convert.ToDecimal throws on DBNull,
                    // which ends the list for this mobile rather than skipping the one lease.
                    decimal month_hire = Convert.ToDecimal(dReader[6]);

                    if (overtime != "")
                    {
                        // Both parses use the text forms taken above. A lease with an end time but
                        // no start time throws at this point, for the same reason as in
                        // GetAllLeaseInfo.
                        dRow["day"] = Convert.ToDateTime(overtime) - Convert.ToDateTime(inser);
                        TimeSpan ts1 = Convert.ToDateTime(overtime) - Convert.ToDateTime(inser);
                        // With month_hire 5 and a difference of 30.5 days, the conversion below
                        // gives 30 days and a rent of 150. With 31.5 days it gives 32 days and a
                        // rent of 160.
                        double day = ts1.TotalDays;
                        // Same day-and-rent rule as in GetAllLeaseInfo: rounded whole days times
                        // month_hire.
                        dRow["money"] = Convert.ToInt32(day) * month_hire;
                    }
                    else
                    {
                        // Blank text marks a lease with no end time, the same convention
                        // GetAllLeaseInfo uses. Callers can test both lists the same way.
                        dRow["day"] = "";
                        dRow["money"] = "";
                    }



                    dt.Rows.Add(dRow);
                }
                // The table is added once all rows are read. With no rows it is still added,
                // empty, so Tables[0] always exists when the method returns normally.
                ds.Tables.Add(dt);
            }

            return ds;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public void DeleteLease(string id)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // Removes the lease row outright. QuitLease instead keeps it and sets an end time.
            dr.RunSql("delete Lease where id = '" + SafeSql(id) + "'");
        }

        /// <summary>
        /// 产品管理
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllProduct()
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // GetDs returns a DataSet built from sqlcmd5, not an open reader. This helper is not
            // stored in readerHelper, and no Close call is needed after GetAllProduct.
            return dr.GetDs(sqlcmd5);
        }

        /// <summary>
        /// 根绝名字获取的价格
        /// </summary>
        /// <param name="name">产品名称</param>
        /// <returns></returns>
        public SqlDataReader GetSingProduct(string name)
        {
            // Storing the helper in readerHelper lets Close() release the reader handed back
            // below. The name must match exactly, because the query uses equality and not a
            // pattern. Column 0 is the product id and column 1 its price.
            DataBaseDrHelp dr = readerHelper = new DataBaseDrHelp();
            // Returns an open reader over id and price for the product with this exact name. If
            // the name is duplicated, more than one row is returned. The caller reads and closes
            // it.
            return dr.GetSqlDataReader("select id,price from dbo.PRODUCT where name = '" + SafeSql(name) + "'");

        }
        #endregion

        #region 请款单子系统

        /// <summary>
        /// 请款日报
        /// </summary>
        /// <param name="cli_id">客户id</param>
        /// <param name="pro_id">商品id</param>
        /// <param name="no">定单号</param>
        /// <param name="status">状态</param>
        /// <param name="insert_date_time">当前时间</param>
        /// <param name="aount">数量</param>
        /// <param name="price">价格</param>
        /// <returns></returns>
        public int AddOrdersInfo(int cli_id, int pro_id, string no, string status, DateTime insert_date_time, int aount, decimal price, string bottle)
        {
            // Only nine columns are listed. fact_money, payment_date_time, TACK_BOTTLEER,
            // DELI_BOTTLEER, MOME and TACK_NUMBER take the table's defaults here and are filled
            // later by UpdateOrder1 to UpdateOrder4. The filtered searches then test those columns
            // for NULL or for a value.
            string sqlcmd = "insert into orders(c_id,pro_id,no,status,insert_date_time,aount,price,bottle,cope_money) values(@c_id,@pro_id,@no,@status,@insert_date_time,@aount,@price,@bottle,@cope_money)";
            // The using block disposes the connection once the insert returns or throws, so no
            // connection is left open after a failed insert.
            using (SqlConnection sqlConnection = new SqlConnection(DataBaseDrHelp.strConn))
            {
                try
                {
                    sqlConnection.Open();
                    SqlCommand sqlCommand = new SqlCommand(sqlcmd, sqlConnection);
                    // c_id and pro_id are not checked here. The order lists reach the client, area
                    // and product through inner joins on them, so an id with no matching row
                    // stores an order that those lists never show. The counts and sums, which read
                    // orders alone, still include it.
                    sqlCommand.Parameters.Add("@c_id", SqlDbType.Int).Value = cli_id;
                    sqlCommand.Parameters.Add("@pro_id", SqlDbType.Int).Value = pro_id;
                    // The VarChar sizes cut longer input to 30 characters for no and status, and
                    // 10 for bottle.
                    sqlCommand.Parameters.Add("no", SqlDbType.VarChar, 30).Value = no;
                    sqlCommand.Parameters.Add("@status", SqlDbType.VarChar, 30).Value = status;
                    // This caller-supplied time, not the database clock, is what the day, month
                    // and range filters for orders compare against. It decides the day an order
                    // counts on in OrderNumber and DeliveryOrder, and in the date-based lists.
                    sqlCommand.Parameters.Add("@insert_date_time", SqlDbType.DateTime).Value = insert_date_time;
                    // aount is stored as an int and also feeds cope_money below. A zero quantity
                    // stores an order whose amount due is 0.
                    sqlCommand.Parameters.Add("@aount", SqlDbType.Int).Value = aount;
                    sqlCommand.Parameters.Add("@price", SqlDbType.Decimal, 10).Value = price;
                    sqlCommand.Parameters.Add("@bottle", SqlDbType.VarChar, 10).Value = bottle;
                    // cope_money, the amount due, is set here as aount times price. For example, 3
                    // bottles at 12.50 give 37.50. It is not recalculated later when price or
                    // aount change.
                    sqlCommand.Parameters.Add("@cope_money", SqlDbType.Decimal, 10).Value = aount * price;

                    // Returns the row count from the insert, which is 1 when the order is stored.
                    // SQL errors are rethrown unchanged to the caller.
                    return sqlCommand.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException)
                {

                    // A bare throw rethrows the same exception with its original stack trace. The
                    // using block still disposes the connection on the way out.
                    throw;
                }

            }
        }

        /// <summary>
        /// 得到所有的订单信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetOrdersInfo()
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet ds = new DataSet();

            // Inner joins drop orders whose client, product or client area row is missing. This
            // applies to every order query in this class.
            using (SqlDataReader d2R = dr.GetSqlDataReader(sqlcmd7))
            {
                // Fifteen String columns. Positions 15 to 17 of sqlcmd7 (MOME, BOTTLE,
                // TACK_NUMBER) are present in the reader but are not copied, so callers of this
                // overload never see them.
                DataTable dt = new DataTable("Orders");

                dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));

                // One DataRow per order, kept in the reader's newest-first order, because nothing
                // re-sorts the table after the copy.
                while (d2R.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Positions 0 to 14 follow sqlcmd7's select list. A DBNull value, such as the
                    // fact_money of an unpaid order, goes into the String column as DBNull, not as
                    // text.
                    dRow["o.id"] = d2R[0];
                    dRow["o.no"] = d2R[1];
                    dRow["c.client_name"] = d2R[2];
                    dRow["c.mobile"] = d2R[3];
                    dRow["ca.name"] = d2R[4];
                    dRow["c.address"] = d2R[5];
                    dRow["p.name"] = d2R[6];
                    dRow["o.price"] = d2R[7];
                    dRow["o.aount"] = d2R[8];
                    dRow["o.cope_money"] = d2R[9];
                    dRow["o.fact_money"] = d2R[10];
                    dRow["o.insert_date_time"] = d2R[11];
                    dRow["o.payment_date_time"] = d2R[12];
                    dRow["o.TACK_BOTTLEER"] = d2R[13];
                    dRow["o.DELI_BOTTLEER"] = d2R[14];

                    dt.Rows.Add(dRow);
                }

                ds.Tables.Add(dt);

            }
            // The DataSet holds exactly one Orders table, empty when there are no orders.
            return ds;
        }

        /// <summary>
        /// 根据id删除定单信息
        /// </summary>
        /// <param name="id">ID</param>
        public void DeleteOrder(string id)
        {
            DataBaseDrHelp dbh = new DataBaseDrHelp();
            // Deletes by id. An id that matches no row changes nothing.
            string cmd = "delete orders where id ='" + SafeSql(id) + "'";
            // No row count is returned, so a caller cannot tell a deleted order from an id that
            // matched nothing.
            dbh.RunSql(cmd);

        }

        /// <summary>
        /// Returns fourteen columns: the first thirteen of GetOrdersInfo(), followed by o.status at
        /// position 13, with no bottle-handler columns. A status with no orders gives an empty
        /// Orders table, not a missing one.
        /// </summary>
        public DataSet GetOrdersInfo(string status)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet ds = new DataSet();
            // Only orders whose status equals the text exactly. The rows are newest first.
            string cmd = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address, p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.status  from orders o inner join  dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id  inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id  where o.status = '" + SafeSql(status) + "' order by o.insert_date_time desc";
            using (SqlDataReader d2R = dr.GetSqlDataReader(cmd))
            {
                DataTable dt = new DataTable("Orders");

                dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.status", System.Type.GetType("System.String")));

                while (d2R.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Positions 0 to 13 follow the inline select list above. The same positions
                    // are used by the two-status overload, so the two loops can be kept identical.
                    dRow["o.id"] = d2R[0];
                    dRow["o.no"] = d2R[1];
                    dRow["c.client_name"] = d2R[2];
                    dRow["c.mobile"] = d2R[3];
                    dRow["ca.name"] = d2R[4];
                    dRow["c.address"] = d2R[5];
                    dRow["p.name"] = d2R[6];
                    dRow["o.price"] = d2R[7];
                    dRow["o.aount"] = d2R[8];
                    dRow["o.cope_money"] = d2R[9];
                    dRow["o.fact_money"] = d2R[10];
                    dRow["o.insert_date_time"] = d2R[11];
                    dRow["o.payment_date_time"] = d2R[12];
                    dRow["o.status"] = d2R[13];

                    dt.Rows.Add(dRow);
                }

                // Exactly one Orders table is added whether or not any rows were read.
                ds.Tables.Add(dt);

            }
            return ds;
        }
        /// <summary>
        /// 修改了订单状态
        /// </summary>
        /// <param name="status">状态</param>
        /// <param name="id">id</param>
        public void EiditOrder(string status, string id)
        {
            // EiditOrder is the only method here that changes an order's status after
            // AddOrdersInfo sets it. It therefore decides which rows the one-status and two-status
            // searches return.
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // The status text is stored as given. The status searches match it exactly.
            string cmd = "update orders set status ='" + SafeSql(status) + "' where id = '" + SafeSql(id) + "'";
            // An id that matches no row changes nothing, and no row count comes back to the
            // caller.
            dr.RunSql(cmd);

        }

        /// <summary>
        /// Same fourteen-column layout as the single-status overload. Rows in either status come
        /// back in one table, newest first, with no grouping by status. A null or empty status in
        /// either slot matches only rows whose status is ''.
        /// </summary>
        public DataSet GetOrdersInfo(string status1, string status2)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet ds = new DataSet();
            // Orders in either of the two statuses. Passing the same status twice acts like the
            // single-status overload.
            string cmd1 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address, p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.status  from orders o inner join  dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id  inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id  where o.status in( '" + SafeSql(status1) + "','" + SafeSql(status2) + "') order by o.insert_date_time desc";
            using (SqlDataReader d2R = dr.GetSqlDataReader(cmd1))
            {
                DataTable dt = new DataTable("Orders");

                dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.status", System.Type.GetType("System.String")));

                while (d2R.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Positions 0 to 13 match the single-status overload's select list, so the two
                    // loops are interchangeable.
                    dRow["o.id"] = d2R[0];
                    dRow["o.no"] = d2R[1];
                    dRow["c.client_name"] = d2R[2];
                    dRow["c.mobile"] = d2R[3];
                    dRow["ca.name"] = d2R[4];
                    dRow["c.address"] = d2R[5];
                    dRow["p.name"] = d2R[6];
                    dRow["o.price"] = d2R[7];
                    dRow["o.aount"] = d2R[8];
                    dRow["o.cope_money"] = d2R[9];
                    dRow["o.fact_money"] = d2R[10];
                    dRow["o.insert_date_time"] = d2R[11];
                    dRow["o.payment_date_time"] = d2R[12];
                    dRow["o.status"] = d2R[13];

                    dt.Rows.Add(dRow);
                }

                ds.Tables.Add(dt);

            }
            return ds;
        }

        /// <summary>
        /// Setting payment_date_time is what places an order in Gathering and ToDayCopeMoney for
        /// that day, and a non-NULL fact_money takes it out of the NotMoney search. The paid amount
        /// is written as given and is not compared with cope_money, and mome is replaced rather
        /// than appended to.
        /// </summary>
        public void UpdateOrder1(decimal fact_money, DateTime dt, string mome, string id)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // fact_money goes in as decimal text in the current culture, and the payment time as
            // culture-formatted DateTime text. Gathering later sums fact_money over
            // payment_date_time.
            string cmd = "update orders set fact_money ='" + fact_money + "' ,payment_date_time = '" + dt + "' ,mome ='" + SafeSql(mome) + "' where id =  '" + SafeSql(id) + "'";
            dr.RunSql(cmd);

        }

        /// <summary>
        /// Writing a pickup person clears the 欠瓶 flag for a delivered order. A non-NULL value is
        /// also one of the three conditions of the qian_money search in the twelve-argument
        /// GetOrdersInfo.
        /// </summary>
        public void UpdateOrder2(string tack, string id)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // An empty tack value stores ''. That reads back as "", so the owed-bottle flag treats
            // it as no pickup.
            string cmd = "update orders set TACK_BOTTLEER='" + SafeSql(tack) + "' where id =  '" + SafeSql(id) + "'";
            dr.RunSql(cmd);
        }
        /// <summary>
        /// Once DELI_BOTTLEER holds any value, even '', the order leaves the notDelivery search,
        /// which tests IS NULL, and is counted by DeliveryOrder. An empty value still does not set
        /// the 欠瓶 flag, because that check reads '' as no delivery.
        /// </summary>
        public void UpdateOrder3(string delivery, string id)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            string cmd = "update orders set DELI_BOTTLEER='" + SafeSql(delivery) + "' where id =  '" + SafeSql(id) + "'";
            dr.RunSql(cmd);
        }

        /// <summary>
        /// TACK_NUMBER is shown in the twelve-argument GetOrdersInfo lists and in the five-argument
        /// GetAllNotQuOrdersInfo. A nonzero value puts the order in the qian_bottle search.
        /// </summary>
        public void UpdateOrder4(int tacknumber, string id)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // tacknumber is an int, so it goes in unquoted. Zero is stored as 0, which the
            // qian_bottle search in GetOrdersInfo leaves out.
            string cmd = "update orders set TACK_NUMBER = " + tacknumber + " where id =  '" + SafeSql(id) + "'";
            dr.RunSql(cmd);
        }

        /// <summary>
        /// cope_money is the figure fixed at insert by AddOrdersInfo as aount times price.
        /// UpdateOrder1 writes fact_money and leaves cope_money as it was, so this lookup always
        /// shows the amount due, never the amount paid.
        /// </summary>
        public string GerSingOrderInfo(string id)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            string cmd = "select cope_money from orders where id = '" + SafeSql(id) + "'";

            // Returns cope_money for one order in the form ExecuteScalar gives it, as a string.
            return dr.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Counts orders in one window chosen from the four dates: a single day, a month starting
        /// at a date, a start-to-end range, or today when no date is set. The locals sqlcmd1 to
        /// sqlcmd3 hide the class fields of the same names inside this method, so sqlcmd1 here is
        /// the day query, not the client lookup.
        /// </summary>
        public int OrderNumber(DateTime day, DateTime month, DateTime startTime, DateTime overTime)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // Stays 0 when no branch matches. Callers cannot tell an unmatched mix of arguments
            // from a window that simply holds no orders.
            int returnvalue = 0;

            // BETWEEN includes both ends, so each day's window runs from midnight to the next
            // midnight inclusive. An order stamped exactly at the next midnight is counted on both
            // days.
            string sqlcmd = "select count(aount) as ff from orders where insert_date_time between '" + System.DateTime.Now.ToShortDateString() + "' and dateadd(d,1,'" + System.DateTime.Now.ToShortDateString() + "') ";
            // count(aount) counts rows whose aount is not NULL. AddOrdersInfo always supplies
            // aount, so for rows it inserted this equals the number of orders. The day window
            // starts at the day's midnight, because ToShortDateString drops the time of day.
            string sqlcmd1 = "select count(aount) as ff from orders where insert_date_time between '" + day.ToShortDateString() + "' and dateadd(d,1,'" + day.ToShortDateString() + "')";
            // The month window starts at the given date itself and runs one calendar month on. A
            // date on the 15th covers the 15th through the 15th of the next month, not the
            // calendar month.
            string sqlcmd2 = "select count(aount) as ff from orders where insert_date_time between '" + month.ToShortDateString() + "' and dateadd(m,1,'" + month.ToShortDateString() + "')";
            // overTime is cut to its date, which is midnight. Orders later on the last day fall
            // outside the range unless overTime is the day after.
            string sqlcmd3 = "select count(aount) as ff from orders where insert_date_time between '" + startTime.ToShortDateString() + "' and '" + overTime.ToShortDateString() + "'";

            // The date 1900-1-1 marks an unused date argument. The check compares
            // ToShortDateString text, so it matches only where the current culture renders that
            // date exactly as "1900-1-1". Exactly one pattern of set and unset dates picks a
            // query. Any other mix, such as day and month both set, leaves the result at 0.
            if (day.ToShortDateString() != "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                // Taken only when day is set and the other three are unset. A day passed with a
                // time such as 15:00 still counts from that day's midnight.
                returnvalue = dr.RunSqlReturn(sqlcmd1);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() != "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                // Month branch: the window runs one calendar month from month's midnight. A month
                // value on the 31st ends at the last day of a shorter following month, because SQL
                // Server's dateadd with m clamps to that month's end.
                returnvalue = dr.RunSqlReturn(sqlcmd2);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() != "1900-1-1" && overTime.ToShortDateString() != "1900-1-1")
            {
                // Range branch: both startTime and overTime must be set. Setting only one of them
                // matches no branch, and the count stays 0.
                returnvalue = dr.RunSqlReturn(sqlcmd3);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                // All four unset: today's count, with today read from the clock when the query
                // text was built at the top of the method, not from the construction-time sqlcmd9
                // field.
                returnvalue = dr.RunSqlReturn(sqlcmd);
            }

            return returnvalue;
        }

        /// <summary>
        /// Same four windows and sentinel tests as OrderNumber, counting only orders whose
        /// DELI_BOTTLEER is not NULL. A '' written by UpdateOrder3 is not NULL and is counted as
        /// delivered here.
        /// </summary>
        public int DeliveryOrder(DateTime day, DateTime month, DateTime startTime, DateTime overTime)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            int returnvalue = 0;

            // Counts orders with a delivery person recorded and inserted in the window. The
            // sentinel rules are the same as in OrderNumber.
            string sqlcmd = "select count(aount) as ff from orders where DELI_BOTTLEER is not null and insert_date_time between '" + System.DateTime.Now.ToShortDateString() + "' and dateadd(d,1,'" + System.DateTime.Now.ToShortDateString() + "') ";
            // Day window for delivered orders: from the day's midnight to the next midnight, both
            // ends included. The window is tested against the order's insert time, not any
            // delivery time, because orders keep no delivery time.
            string sqlcmd1 = "select count(aount) as ff from orders where DELI_BOTTLEER is not null and insert_date_time between '" + day.ToShortDateString() + "' and dateadd(d,1,'" + day.ToShortDateString() + "')";
            string sqlcmd2 = "select count(aount) as ff from orders where DELI_BOTTLEER is not null and insert_date_time between '" + month.ToShortDateString() + "' and dateadd(m,1,'" + month.ToShortDateString() + "')";
            // Range window ending at overTime's midnight. Delivered orders inserted later on that
            // last day are not counted unless overTime is the following date.
            string sqlcmd3 = "select count(aount) as ff from orders where DELI_BOTTLEER is not null and insert_date_time between '" + startTime.ToShortDateString() + "' and '" + overTime.ToShortDateString() + "'";

            if (day.ToShortDateString() != "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                returnvalue = dr.RunSqlReturn(sqlcmd1);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() != "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                returnvalue = dr.RunSqlReturn(sqlcmd2);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() != "1900-1-1" && overTime.ToShortDateString() != "1900-1-1")
            {
                // Both range dates must be set, as in OrderNumber. One alone leaves the count at
                // 0.
                returnvalue = dr.RunSqlReturn(sqlcmd3);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                // With no date set, the count covers delivered orders inserted today, by the clock
                // at call time.
                returnvalue = dr.RunSqlReturn(sqlcmd);
            }
            return returnvalue;
        }


        /// <summary>
        /// Sums fact_money over payment_date_time windows chosen exactly as in OrderNumber. The
        /// method returns int, so the decimal total reaches the caller through RunSqlReturn's int
        /// result. In SQL Server, SUM over no rows is NULL, not 0.
        /// </summary>
        public int Gathering(DateTime day, DateTime month, DateTime startTime, DateTime overTime)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // Remains 0 when the date arguments match no branch, which is the same value a window
            // without payments may produce.
            int returnvalue = 0;

            // Sums the amount actually paid (fact_money) by payment time, not by order time, so an
            // order placed earlier counts on the day it is paid. The sentinel rules are the same
            // as in OrderNumber.
            string sqlcmd = "select sum(fact_money) as ff from orders where payment_date_time between '" + System.DateTime.Now.ToShortDateString() + "' and dateadd(d,1,'" + System.DateTime.Now.ToShortDateString() + "')";
            // Day window on payment time: from the set day's midnight to the next midnight, both
            // ends included. A payment stamped exactly at that next midnight counts on both days.
            string sqlcmd1 = "select sum(fact_money) as ff from orders where payment_date_time between '" + day.ToShortDateString() + "' and dateadd(d,1,'" + day.ToShortDateString() + "')";
            string sqlcmd2 = "select sum(fact_money) as ff from orders where payment_date_time between '" + month.ToShortDateString() + "' and dateadd(m,1,'" + month.ToShortDateString() + "')";
            // Range on payment time ends at overTime's midnight, so payments later on that final
            // day fall outside unless overTime is the following date.
            string sqlcmd3 = "select sum(fact_money) as ff from orders where payment_date_time between '" + startTime.ToShortDateString() + "' and '" + overTime.ToShortDateString() + "'";


            if (day.ToShortDateString() != "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                returnvalue = dr.RunSqlReturn(sqlcmd1);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() != "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                // Month branch on payment time: from month's midnight to the same date one
                // calendar month later, clamped to the month's end by dateadd.
                returnvalue = dr.RunSqlReturn(sqlcmd2);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() != "1900-1-1" && overTime.ToShortDateString() != "1900-1-1")
            {
                returnvalue = dr.RunSqlReturn(sqlcmd3);
            }

            else if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                // No date set: the total paid today, by the clock when the query text was built.
                returnvalue = dr.RunSqlReturn(sqlcmd);
            }


            return returnvalue;

        }

        /// <summary>
        /// Sums cope_money, the amount due fixed at insert, where Gathering sums fact_money for the
        /// same payment-time window. The result also comes back as an int through RunSqlReturn.
        /// </summary>
        public int ToDayCopeMoney()
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // The amount due (cope_money) for orders paid today. It is keyed on payment_date_time,
            // so unpaid orders are not counted.
            string sqlcmd = "select sum(cope_money) from orders where payment_date_time between '" + System.DateTime.Now.ToShortDateString() + "' and dateadd(d,1,'" + System.DateTime.Now.ToShortDateString() + "')";
            return dr.RunSqlReturn(sqlcmd);

        }

        /// <summary>
        /// Today's orders as an eleven-column table with a computed qian flag. sqlcmd9 is a field,
        /// so its two date strings are fixed when the OrdersBll instance is constructed. An
        /// instance created on one day and used on the next still lists the first day's orders.
        /// </summary>
        public DataSet GetAllNotQuOrdersInfo()
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();

            using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd9))
            {
                // Ten columns come from the query and one, qian, is computed below. mome is added
                // last, after qian, so the table's column order differs from the select list.
                DataTable dt = new DataTable("Orders");
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("qian", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));

                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Positions follow sqlcmd9: 0 area, 1 address, 2 mobile, 3 aount, 4 pickup
                    // person, 5 delivery person, 6 price, 7 fact_money, 8 insert time and 9 mome.
                    dRow["ca.name"] = dReader[0];
                    dRow["c.address"] = dReader[1];
                    dRow["c.mobile"] = dReader[2];
                    dRow["o.aount"] = dReader[3];
                    dRow["o.TACK_BOTTLEER"] = dReader[4];
                    dRow["o.DELI_BOTTLEER"] = dReader[5];
                    dRow["o.price"] = dReader[6];
                    dRow["o.fact_money"] = dReader[7];
                    dRow["o.insert_date_time"] = dReader[8];

                    // An order is flagged as owing bottles (欠瓶) when a delivery is recorded
                    // (DELI_BOTTLEER not empty) but no pickup is recorded (TACK_BOTTLEER empty).
                    // Both NULL and an empty string count as empty here, because both read back as
                    // "".
                    if (dReader[5].ToString() != "" && dReader[4].ToString() == "")
                    {
                        // For example, DELI_BOTTLEER set with TACK_BOTTLEER NULL gives 欠瓶. Both
                        // set, or no delivery at all, gives an empty flag. The flag text is this
                        // exact literal, so callers that test it must compare against the same
                        // characters.
                        dRow["qian"] = "欠瓶";
                    }
                    else
                    {
                        dRow["qian"] = "";
                    }
                    // mome is read from position 9 after the flag is set. Cells go by column name,
                    // so the order of these assignments does not affect the result.
                    dRow["o.mome"] = dReader[9];
                    dt.Rows.Add(dRow);
                }
                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }

        /// <summary>
        /// The area is matched by its exact name through CLIENT_AREA. An unknown name gives an
        /// empty Orders table with all eleven columns.
        /// </summary>
        public DataSet GetAllNotQuOrdersInfo(string area)
        {
            // Orders in the named area, over all dates, with the owed-bottle flag.
            string cmd = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where ca.name = '" + SafeSql(area) + "' order by o.insert_date_time desc";
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();

            // Built inline rather than from sqlcmd9, so the construction-time date in that field
            // plays no part here.
            using (SqlDataReader dReader = dr.GetSqlDataReader(cmd))
            {
                DataTable dt = new DataTable("Orders");
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("qian", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));

                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Same positions 0 to 9 as the parameterless overload. The inline select list
                    // must stay identical to sqlcmd9's for the two loops to agree.
                    dRow["ca.name"] = dReader[0];
                    dRow["c.address"] = dReader[1];
                    dRow["c.mobile"] = dReader[2];
                    dRow["o.aount"] = dReader[3];
                    dRow["o.TACK_BOTTLEER"] = dReader[4];
                    dRow["o.DELI_BOTTLEER"] = dReader[5];
                    dRow["o.price"] = dReader[6];
                    dRow["o.fact_money"] = dReader[7];
                    dRow["o.insert_date_time"] = dReader[8];

                    // Same 欠瓶 rule: delivery text present and pickup text empty.
                    if (dReader[5].ToString() != "" && dReader[4].ToString() == "")
                    {
                        dRow["qian"] = "欠瓶";
                    }
                    else
                    {
                        dRow["qian"] = "";
                    }
                    dRow["o.mome"] = dReader[9];
                    dt.Rows.Add(dRow);
                }
                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }

        public DataSet GetAllNotQuOrdersInfoByDay(DateTime datetime)
        {
            // Orders inserted on the given day, from midnight to the next midnight inclusive.
            string cmd = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + datetime.ToShortDateString() + "' and dateadd(d,1,'" + datetime.ToShortDateString() + "') order by o.insert_date_time desc";
            // Unlike GetAllNotQuOrdersInfo(), the day comes from the argument at call time, so an
            // instance kept across midnight still gets the day that was asked for. The argument's
            // time of day is dropped by ToShortDateString.
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();

            using (SqlDataReader dReader = dr.GetSqlDataReader(cmd))
            {
                DataTable dt = new DataTable("Orders");
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("qian", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));

                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Positions 0 to 9 match the other GetAllNotQuOrdersInfo loops, so all four
                    // variants produce the same table shape.
                    dRow["ca.name"] = dReader[0];
                    dRow["c.address"] = dReader[1];
                    dRow["c.mobile"] = dReader[2];
                    dRow["o.aount"] = dReader[3];
                    dRow["o.TACK_BOTTLEER"] = dReader[4];
                    dRow["o.DELI_BOTTLEER"] = dReader[5];
                    dRow["o.price"] = dReader[6];
                    dRow["o.fact_money"] = dReader[7];
                    dRow["o.insert_date_time"] = dReader[8];
                    // Flag rule as in the other order lists: delivered but not picked up gives 欠瓶.
                    if (dReader[5].ToString() != "" && dReader[4].ToString() == "")
                    {
                        dRow["qian"] = "欠瓶";
                    }
                    else
                    {
                        dRow["qian"] = "";
                    }
                    dRow["o.mome"] = dReader[9];
                    dt.Rows.Add(dRow);
                }
                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }

        /// <summary>
        /// A datetime on the 31st runs to the last day of a shorter next month, because SQL
        /// Server's dateadd with m clamps to that month's end. The end bound is included, so an
        /// order stamped exactly at that midnight is counted.
        /// </summary>
        public DataSet GetAllNotQuOrdersInfoByMonth(DateTime datetime)
        {
            // Orders inserted from the given date to one calendar month later.
            string cmd = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + datetime.ToShortDateString() + "' and dateadd(m,1,'" + datetime.ToShortDateString() + "') order by o.insert_date_time desc";
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();

            using (SqlDataReader dReader = dr.GetSqlDataReader(cmd))
            {
                DataTable dt = new DataTable("Orders");
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("qian", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));

                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Copy by positions 0 to 9, as in the day and area variants.
                    dRow["ca.name"] = dReader[0];
                    dRow["c.address"] = dReader[1];
                    dRow["c.mobile"] = dReader[2];
                    dRow["o.aount"] = dReader[3];
                    dRow["o.TACK_BOTTLEER"] = dReader[4];
                    dRow["o.DELI_BOTTLEER"] = dReader[5];
                    dRow["o.price"] = dReader[6];
                    dRow["o.fact_money"] = dReader[7];
                    dRow["o.insert_date_time"] = dReader[8];
                    // Same flag rule. Only the date window differs between these list methods.
                    if (dReader[5].ToString() != "" && dReader[4].ToString() == "")
                    {
                        dRow["qian"] = "欠瓶";
                    }
                    else
                    {
                        dRow["qian"] = "";
                    }
                    dRow["o.mome"] = dReader[9];
                    dt.Rows.Add(dRow);
                }
                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }
        /// <summary>
        /// Passing the same date as both arguments gives a window of a single midnight instant, so
        /// the method then returns only orders stamped exactly at that midnight.
        /// </summary>
        public DataSet GetAllNotQuOrdersInfoByTimeArea(DateTime datetime, DateTime date)
        {
            // Orders from datetime's midnight to date's midnight. Orders later on the last day are
            // left out.
            string cmd = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + datetime.ToShortDateString() + "' and '" + date.ToShortDateString() + "' order by o.insert_date_time desc";
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();

            using (SqlDataReader dReader = dr.GetSqlDataReader(cmd))
            {
                DataTable dt = new DataTable("Orders");
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("qian", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));

                while (dReader.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Same ten positions as the other flag lists, with area first and mome last.
                    dRow["ca.name"] = dReader[0];
                    dRow["c.address"] = dReader[1];
                    dRow["c.mobile"] = dReader[2];
                    dRow["o.aount"] = dReader[3];
                    dRow["o.TACK_BOTTLEER"] = dReader[4];
                    dRow["o.DELI_BOTTLEER"] = dReader[5];
                    dRow["o.price"] = dReader[6];
                    dRow["o.fact_money"] = dReader[7];
                    dRow["o.insert_date_time"] = dReader[8];
                    // Flag as in the other lists. Only the window of insert times differs here.
                    if (dReader[5].ToString() != "" && dReader[4].ToString() == "")
                    {
                        dRow["qian"] = "欠瓶";
                    }
                    else
                    {
                        dRow["qian"] = "";
                    }
                    dRow["o.mome"] = dReader[9];
                    dt.Rows.Add(dRow);
                }
                returnValue.Tables.Add(dt);
            }

            return returnValue;
        }

        /// <summary>
        /// Sends at most one of five queries, chosen by which of area and the four dates is set,
        /// and returns eleven columns with TACK_NUMBER but no qian flag. The locals sqlcmd1 to
        /// sqlcmd4 hide the class fields of the same names inside this method.
        /// </summary>
        public DataSet GetAllNotQuOrdersInfo(string area, DateTime day, DateTime month, DateTime startTime, DateTime overTime)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();

            // Area query covering all dates. The four date arguments must all be unset for it to
            // be chosen.
            string sqlcmd = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where ca.name = '" + SafeSql(area) + "' order by o.insert_date_time desc";
            // Day query: from the day's midnight to the next midnight inclusive, across all areas.
            string sqlcmd1 = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + day.ToShortDateString() + "' and dateadd(d,1,'" + day.ToShortDateString() + "') order by o.insert_date_time desc";
            // Month query: one calendar month from the given date's midnight, across all areas.
            string sqlcmd2 = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + month.ToShortDateString() + "' and dateadd(m,1,'" + month.ToShortDateString() + "') order by o.insert_date_time desc";
            // Range query from startTime's midnight to overTime's midnight. Orders later on the
            // final day fall outside.
            string sqlcmd3 = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + startTime.ToShortDateString() + "' and '" + overTime.ToShortDateString() + "' order by o.insert_date_time desc";
            // Today's query, used when area is empty and every date is unset. Today comes from the
            // clock at call time, not from the sqlcmd9 field.
            string sqlcmd4 = "select ca.name,c.address,c.mobile,o.aount,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.price,o.fact_money,o.insert_date_time,o.mome,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id  where o.insert_date_time between '" + System.DateTime.Now.ToShortDateString() + "' and dateadd(d,1,'" + System.DateTime.Now.ToShortDateString() + "') order by o.insert_date_time desc";

            // A null area is not "" and takes this branch, which then matches areas named ''. An
            // empty area together with all dates unset falls through to the today query at the
            // end.
            if (area != "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                // Each branch opens its own reader in a using block. The conditions exclude one
                // another, so at most one reader is opened per call.
                using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd))
                {
                    DataTable dt = new DataTable("Orders");
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));

                    while (dReader.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        // Positions 0 to 10 follow the inline select lists, which share one column
                        // order across all five queries.
                        dRow["ca.name"] = dReader[0];
                        dRow["c.address"] = dReader[1];
                        dRow["c.mobile"] = dReader[2];
                        dRow["o.aount"] = dReader[3];
                        dRow["o.TACK_BOTTLEER"] = dReader[4];
                        dRow["o.DELI_BOTTLEER"] = dReader[5];
                        dRow["o.price"] = dReader[6];
                        dRow["o.fact_money"] = dReader[7];
                        dRow["o.insert_date_time"] = dReader[8];
                        dRow["o.mome"] = dReader[9];
                        dRow["o.TACK_NUMBER"] = dReader[10];
                        dt.Rows.Add(dRow);
                    }
                    returnValue.Tables.Add(dt);
                }
            }

            // Date branches require area to be exactly "". A null area fails that test, and with
            // any date set no branch runs, so the DataSet comes back without tables.
            if (area == "" && day.ToShortDateString() != "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd1))
                {
                    DataTable dt = new DataTable("Orders");
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    // In this branch TACK_NUMBER is added before o.mome, so the table's column
                    // order differs from the other branches. Cells are still filled by name.
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));

                    while (dReader.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["ca.name"] = dReader[0];
                        dRow["c.address"] = dReader[1];
                        dRow["c.mobile"] = dReader[2];
                        dRow["o.aount"] = dReader[3];
                        dRow["o.TACK_BOTTLEER"] = dReader[4];
                        dRow["o.DELI_BOTTLEER"] = dReader[5];
                        dRow["o.price"] = dReader[6];
                        dRow["o.fact_money"] = dReader[7];
                        dRow["o.insert_date_time"] = dReader[8];
                        dRow["o.mome"] = dReader[9];
                        dRow["o.TACK_NUMBER"] = dReader[10];
                        dt.Rows.Add(dRow);
                    }
                    returnValue.Tables.Add(dt);
                }
            }

            // Month branch: only month set. The window runs one calendar month from month's
            // midnight.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() != "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd2))
                {
                    DataTable dt = new DataTable("Orders");
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));

                    while (dReader.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["ca.name"] = dReader[0];
                        dRow["c.address"] = dReader[1];
                        dRow["c.mobile"] = dReader[2];
                        dRow["o.aount"] = dReader[3];
                        dRow["o.TACK_BOTTLEER"] = dReader[4];
                        dRow["o.DELI_BOTTLEER"] = dReader[5];
                        dRow["o.price"] = dReader[6];
                        dRow["o.fact_money"] = dReader[7];
                        dRow["o.insert_date_time"] = dReader[8];
                        dRow["o.mome"] = dReader[9];
                        dRow["o.TACK_NUMBER"] = dReader[10];
                        dt.Rows.Add(dRow);
                    }
                    returnValue.Tables.Add(dt);
                }
            }


            // Range branch: both startTime and overTime set. One alone matches nothing.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() != "1900-1-1" && overTime.ToShortDateString() != "1900-1-1")
            {
                using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd3))
                {
                    DataTable dt = new DataTable("Orders");
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));

                    while (dReader.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["ca.name"] = dReader[0];
                        dRow["c.address"] = dReader[1];
                        dRow["c.mobile"] = dReader[2];
                        dRow["o.aount"] = dReader[3];
                        dRow["o.TACK_BOTTLEER"] = dReader[4];
                        dRow["o.DELI_BOTTLEER"] = dReader[5];
                        dRow["o.price"] = dReader[6];
                        dRow["o.fact_money"] = dReader[7];
                        dRow["o.insert_date_time"] = dReader[8];
                        dRow["o.mome"] = dReader[9];
                        dRow["o.TACK_NUMBER"] = dReader[10];
                        dt.Rows.Add(dRow);
                    }
                    returnValue.Tables.Add(dt);
                }
            }

            // No filter at all: today's orders from the local sqlcmd4, not the class field of that
            // name.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1")
            {
                using (SqlDataReader dReader = dr.GetSqlDataReader(sqlcmd4))
                {
                    DataTable dt = new DataTable("Orders");
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.mome", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));

                    while (dReader.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["ca.name"] = dReader[0];
                        dRow["c.address"] = dReader[1];
                        dRow["c.mobile"] = dReader[2];
                        dRow["o.aount"] = dReader[3];
                        dRow["o.TACK_BOTTLEER"] = dReader[4];
                        dRow["o.DELI_BOTTLEER"] = dReader[5];
                        dRow["o.price"] = dReader[6];
                        dRow["o.fact_money"] = dReader[7];
                        dRow["o.insert_date_time"] = dReader[8];
                        dRow["o.mome"] = dReader[9];
                        dRow["o.TACK_NUMBER"] = dReader[10];
                        dt.Rows.Add(dRow);
                    }
                    returnValue.Tables.Add(dt);
                }
            }

            // A mix such as an area plus a day matches no branch, and the DataSet returned has no
            // tables, so callers should check Tables.Count before reading Tables[0].
            return returnValue;

        }

        /// <summary>
        /// 读出所有信息SqlDataRader格式
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetAllOrdersInfo()
        {
            // Storing the helper lets Close() release the reader after the caller has read it.
            // Calling another reader method first replaces this reference.
            DataBaseDrHelp dr = readerHelper = new DataBaseDrHelp();
            // Open reader over every order, newest first, in sqlcmd7's column order. The caller
            // must close it.
            return dr.GetSqlDataReader(sqlcmd7);
        }

        /// <summary>
        /// Same fifteen columns as GetOrdersInfo(), limited to one exact area name. An unknown area
        /// gives an empty Orders table.
        /// </summary>
        public DataSet GetOrdersInfoByArea(string area)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet returnValue = new DataSet();
            // Orders in the named area, newest first. MOME, BOTTLE and TACK_NUMBER are not
            // selected.
            string sqlcmd = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where ca.name = '" + SafeSql(area) + "' order by o.insert_date_time desc";
            using (SqlDataReader d2R = dr.GetSqlDataReader(sqlcmd))
            {
                DataTable dt = new DataTable("Orders");

                dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));

                while (d2R.Read())
                {
                    DataRow dRow = dt.NewRow();
                    // Positions 0 to 14 match GetOrdersInfo()'s loop, so the two tables have the
                    // same shape.
                    dRow["o.id"] = d2R[0];
                    dRow["o.no"] = d2R[1];
                    dRow["c.client_name"] = d2R[2];
                    dRow["c.mobile"] = d2R[3];
                    dRow["ca.name"] = d2R[4];
                    dRow["c.address"] = d2R[5];
                    dRow["p.name"] = d2R[6];
                    dRow["o.price"] = d2R[7];
                    dRow["o.aount"] = d2R[8];
                    dRow["o.cope_money"] = d2R[9];
                    dRow["o.fact_money"] = d2R[10];
                    dRow["o.insert_date_time"] = d2R[11];
                    dRow["o.payment_date_time"] = d2R[12];
                    dRow["o.TACK_BOTTLEER"] = d2R[13];
                    dRow["o.DELI_BOTTLEER"] = d2R[14];

                    dt.Rows.Add(dRow);
                }
                returnValue.Tables.Add(dt);
            }
            return returnValue;

        }

        /// <summary>
        /// 传条件搜索2009-05-25
        /// </summary>
        /// <param name="day"></param>
        /// <param name="month"></param>
        /// <param name="startTime"></param>
        /// <param name="overTime"></param>
        /// <param name="mobile"></param>
        /// <param name="area"></param>
        /// <param name="dayNumber"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public DataSet GetOrdersInfo(DateTime day, DateTime month, DateTime startTime,
            DateTime overTime, string mobile, string area, int dayNumber, string address, bool notDelivery, bool NotMoney, bool qian_money, bool qian_bottle)
        {
            // Ten queries are built up front, each returning the same eighteen columns as sqlcmd7,
            // and the if blocks below pick the one that runs.
            DataBaseDrHelp dr = new DataBaseDrHelp();
            DataSet ds = new DataSet();
            // Area query: exact area name over all dates.
            string cmd = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where ca.name = '" + SafeSql(area) + "' order by o.insert_date_time desc";
            // These three queries put the full DateTime text into the SQL, not the short date. The
            // time of day of day, month, startTime and overTime therefore moves the window, and
            // the text format follows the current culture.
            string cmd1 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + day + "' and dateadd(d,1,'" + day + "') order by o.insert_date_time desc";
            string cmd2 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + month + "' and dateadd(m,1,'" + month + "') order by o.insert_date_time desc";
            string cmd3 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.insert_date_time between '" + startTime + "' and '" + overTime + "' order by o.insert_date_time desc";
            // Mobile query: the whole number must match exactly. A partial number finds nothing.
            string cmd4 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where c.mobile = '" + SafeSql(mobile) + "' order by o.insert_date_time desc";
            // Selects orders older than dayNumber days. SQL Server subtracts the insert time from
            // the current time and gets a datetime, and comparing that with an integer compares it
            // as a day count. With dayNumber 7, an order placed 8 days ago passes and one placed 6
            // days ago does not. dayNumber 0 never reaches this query, because the zero value
            // means the filter is off.
            string cmd5 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where ('" + System.DateTime.Now + "' - o.insert_date_time) > " + dayNumber + " order by o.insert_date_time desc";
            // Address query: exact match on the full address text.
            string cmd6 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where c.address = '" + SafeSql(address) + "' order by o.insert_date_time desc";
            // Orders with no delivery person recorded.
            string cmd7 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.DELI_BOTTLEER is null order by o.insert_date_time desc";
            // Orders with no payment recorded: fact_money is NULL. An order paid 0 is not
            // included.
            string cmd8 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.fact_money is null order by o.insert_date_time desc";
            // Orders delivered and picked up but recorded as paid 0.00.
            string cmd9 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.fact_money =0.00 and TACK_BOTTLEER is not null and DELI_BOTTLEER is not null order by o.insert_date_time desc";
            // Orders with a pickup count set and not zero.
            string cmd10 = "select o.id,o.no,c.client_name,c.mobile,ca.name,c.address,p.name,o.price,o.aount,o.cope_money,o.fact_money,o.insert_date_time,o.payment_date_time,o.TACK_BOTTLEER,o.DELI_BOTTLEER,o.MOME,o.BOTTLE,o.TACK_NUMBER from orders o inner join dbo.CLIENT c on o.c_id = c.id inner join dbo.PRODUCT p on p.id = o.pro_id inner join dbo.CLIENT_AREA ca on ca.id = c.cli_id where o.TACK_NUMBER is not null and o.TACK_NUMBER <> '0' order by o.insert_date_time desc";

            // Each branch needs exactly one filter set and every other argument at its empty
            // value: "", 0, false or the 1900-1-1 date. The conditions exclude one another, so at
            // most one table is added. Any mix of two filters returns a DataSet with no tables,
            // and callers must check Tables.Count before reading Tables[0].
            if (area != "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                // Area branch: area set and everything else at its empty value. A null area passes
                // area != "" and runs this query against ca.name = ''. Unused string arguments
                // must be "" rather than null, because null fails every == "" test and so blocks
                // the other branches.
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));


                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        // Positions 0 to 17 follow the shared select list of cmd to cmd10 and
                        // sqlcmd7. Every branch below copies them in the same way.
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];

                        dt.Rows.Add(dRow);
                    }

                    ds.Tables.Add(dt);

                }

            }

            // Day branch. With day at noon, cmd1 covers noon to noon of the next day, not the
            // calendar day.
            if (area == "" && day.ToShortDateString() != "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd1))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));

                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));

                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));

                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];

                        dt.Rows.Add(dRow);
                    }

                    ds.Tables.Add(dt);

                }

            }

            // notDelivery branch: orders whose DELI_BOTTLEER is NULL. An order written as '' by
            // UpdateOrder3 is not returned.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == true && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd7))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));

                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }

                    ds.Tables.Add(dt);

                }

            }

            // Month branch: with month at 10:00, cmd2 covers 10:00 on that date to 10:00 one
            // calendar month later.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() != "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd2))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));

                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);
                }
            }

            // Range branch: both startTime and overTime must be set, and their full times bound
            // the window. Unlike the other range queries here, the last day can be included by
            // passing a late time.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() != "1900-1-1" && overTime.ToShortDateString() != "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd3))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }

                    ds.Tables.Add(dt);

                }

            }

            // Mobile branch: only mobile set. It returns the orders of every client with that
            // exact number.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile != "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd4))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);
                }
            }

            // Address branch: only address set, with an exact text match on c.address.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address != "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd6))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);
                }
            }

            // dayNumber branch: any nonzero value, with everything else empty, runs the age query
            // cmd5.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber != 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd5))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);

                }
            }

            // NotMoney branch: orders with no payment recorded, whose fact_money stays NULL until
            // UpdateOrder1 writes a value.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == true && qian_money == false && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd8))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);

                }
            }


            // qian_money branch. An order whose fact_money is still NULL is not included, because
            // the comparison with 0.00 is not true for NULL.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == true && qian_bottle == false)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd9))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);

                }
            }

            // qian_bottle branch: orders with a nonzero pickup count written by UpdateOrder4.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == true)
            {
                using (SqlDataReader d2R = dr.GetSqlDataReader(cmd10))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);

                }
            }

            // With every filter empty, the full order list is returned, newest first.
            if (area == "" && day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1" && startTime.ToShortDateString() == "1900-1-1" && overTime.ToShortDateString() == "1900-1-1" && mobile == "" && dayNumber == 0 && address == "" && notDelivery == false && NotMoney == false && qian_money == false && qian_bottle == false)
            {
                // The field sqlcmd7, the full order list, is sent here, not the local cmd7 of the
                // notDelivery branch.
                using (SqlDataReader d2R = dr.GetSqlDataReader(sqlcmd7))
                {
                    DataTable dt = new DataTable("Orders");

                    dt.Columns.Add(new DataColumn("o.id", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.no", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.client_name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.mobile", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("ca.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("c.address", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("p.name", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.aount", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.cope_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.fact_money", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.insert_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.payment_date_time", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.DELI_BOTTLEER", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.MOME", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.BOTTLE", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("o.TACK_NUMBER", System.Type.GetType("System.String")));
                    while (d2R.Read())
                    {
                        DataRow dRow = dt.NewRow();
                        dRow["o.id"] = d2R[0];
                        dRow["o.no"] = d2R[1];
                        dRow["c.client_name"] = d2R[2];
                        dRow["c.mobile"] = d2R[3];
                        dRow["ca.name"] = d2R[4];
                        dRow["c.address"] = d2R[5];
                        dRow["p.name"] = d2R[6];
                        dRow["o.price"] = d2R[7];
                        dRow["o.aount"] = d2R[8];
                        dRow["o.cope_money"] = d2R[9];
                        dRow["o.fact_money"] = d2R[10];
                        dRow["o.insert_date_time"] = d2R[11];
                        dRow["o.payment_date_time"] = d2R[12];
                        dRow["o.TACK_BOTTLEER"] = d2R[13];
                        dRow["o.DELI_BOTTLEER"] = d2R[14];
                        dRow["o.MOME"] = d2R[15];
                        dRow["o.BOTTLE"] = d2R[16];
                        dRow["o.TACK_NUMBER"] = d2R[17];
                        dt.Rows.Add(dRow);
                    }
                    ds.Tables.Add(dt);
                }
            }
            // Holds one Orders table when exactly one branch matched, and none otherwise.
            return ds;
        }
        #endregion

        #region  2009-06-25 客户处理子系统
        /// <summary>
        /// Orders and leases of the deleted client drop out of the order and lease lists, which
        /// reach CLIENT through inner joins. OrderNumber, DeliveryOrder, Gathering and
        /// ToDayCopeMoney read orders alone and still include them.
        /// </summary>
        public void DeleteClient(string id)
        {
            DataBaseDrHelp dr = new DataBaseDrHelp();
            // Removes the client row only. Orders and leases pointing at this id are not touched
            // here.
            string cmd = "delete CLIENT where id = '" + SafeSql(id) + "'";
            dr.RunSql(cmd);
        }
        /// <summary>
        /// Storing the helper lets Close() release this reader. An unknown id gives a reader with
        /// no rows.
        /// </summary>
        public SqlDataReader GetClientInfo(string id)
        {
            // Open reader over name, mobile, address and mome in that order. The caller must close
            // it.
            string cmd = "select client_name,mobile,address,mome from CLIENT where id = '" + SafeSql(id) + "'";
            DataBaseDrHelp dr = readerHelper = new DataBaseDrHelp();
            return dr.GetSqlDataReader(cmd);

        }

        /// <summary>
        /// The mobile written here is the value GetReader, GetExcuteScal, GetSignLeaseInfo and the
        /// mobile searches match on. After a change, the client's orders and leases are found under
        /// the new number.
        /// </summary>
        public void UpdataClientInfo(string name, string mobile, string address, string mome, string id)
        {
            // All four fields are overwritten. A null argument writes '' rather than keeping the
            // old value.
            string cmd = "update CLIENT set CLIENT.CLIENT_NAME = '" + SafeSql(name) + "',CLIENT.MOBILE='" + SafeSql(mobile) + "',CLIENT.ADDRESS='" + SafeSql(address) + "',CLIENT.MOME='" + SafeSql(mome) + "' where CLIENT.Id = '" + SafeSql(id) + "'";
            DataBaseDrHelp dr = new DataBaseDrHelp();
            dr.RunSql(cmd);
        }

        #endregion
    }
}
