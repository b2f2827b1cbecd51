/*
 * Reads, totals and deletes expense records, and records who took or delivered bottles on orders.
 * Every method builds SQL text and runs it through a new DataBaseDrHelp. ReturnDataSet chooses one
 * of three queries by which of day and month is filled, then copies the reader rows into a table
 * named Expense. GetAllExpenses makes the same choice for a daily, monthly or today's total, but
 * takes DateTime arguments. Calls share no state beyond the fixed query fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Bll
{
    public class ExpenseManage
    {
        /// <summary>
        /// Lists every expense with its employee name, oldest insertion first, and is used when
        /// neither filter is given.
        /// </summary>
        private static readonly string sqlcmd = "select EXPENSES.id,EMPLOYEE.name,EXPENSES.expenses_price,EXPENSES.ues,EXPENSES.insert_date_time,EXPENSES.mome from dbo.EXPENSES inner join dbo.EMPLOYEE on EXPENSES.emp_id = EMPLOYEE.id order by insert_date_time";
        /// <summary>
        /// Sums expenses from the start of the current day to one day later. The date text is fixed
        /// when the instance is constructed, so a long-lived instance keeps totalling the day it
        /// was created.
        /// </summary>
        private readonly string sqlcmd1 = "select sum(expenses_price) as ff from dbo.EXPENSES where insert_date_time between '" + System.DateTime.Now.ToShortDateString() + "' and dateadd(d,1,'" + System.DateTime.Now.ToShortDateString() + "')";
        private static readonly string sqlcmd2 = "select * from EMPLOYEE";

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. Null stays
        /// null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// If both filters are empty, every expense is listed. If only day is set, that one day is
        /// listed, and if only month is set, one month from that date is listed. If both are
        /// non-empty, no branch runs and the DataSet comes back with no tables.
        /// </summary>
        public DataSet ReturnDataSet(string day, string month)
        { 
            DataSet dataset = new DataSet();
            DataBaseDrHelp dr = new DataBaseDrHelp();
            string sqlcmd3;
            string sqlcmd4;
            if (day == "" && month == "")
            {
                using (SqlDataReader reader = dr.GetSqlDataReader(sqlcmd))
                {
                    // All six columns are strings, so reader values such as price and timestamp
                    // are stored as converted text, and expenses_price is exposed as price.
                    DataTable table = new DataTable("Expense");
                    table.Columns.Add(new DataColumn("id", System.Type.GetType("System.String")));
                    table.Columns.Add(new DataColumn("name", System.Type.GetType("System.String")));
                    table.Columns.Add(new DataColumn("price", System.Type.GetType("System.String")));
                    table.Columns.Add(new DataColumn("ues", System.Type.GetType("System.String")));
                    table.Columns.Add(new DataColumn("insert_date_time", System.Type.GetType("System.String")));
                    table.Columns.Add(new DataColumn("mome", System.Type.GetType("System.String")));

                    while (reader.Read())
                    {
                        DataRow row = table.NewRow();
                        // The first selected column is EXPENSES.id, so it is read by position
                        // while the others are read by name.
                        row["id"] = reader[0];
                        row["name"] = reader["name"];
                        row["price"] = reader["expenses_price"];
                        row["ues"] = reader["ues"];
                        row["insert_date_time"] = reader["insert_date_time"];
                        row["mome"] = reader["mome"];
                        table.Rows.Add(row);
                    }

                    dataset.Tables.Add(table);
                }
            }
            if (day != "" && month == "")
            {
                // Between includes both ends, so the range runs from the parsed day up to and
                // including the following midnight.
                sqlcmd3 = "select EXPENSES.id,EMPLOYEE.name,EXPENSES.expenses_price,EXPENSES.ues,EXPENSES.insert_date_time,EXPENSES.mome from dbo.EXPENSES inner join dbo.EMPLOYEE on EXPENSES.emp_id = EMPLOYEE.id where insert_date_time between '" + System.Convert.ToDateTime(day) + "' and dateadd(d,1,'" + System.Convert.ToDateTime(day) + "') order by insert_date_time";
                using (SqlDataReader reader1 = dr.GetSqlDataReader(sqlcmd3))
                {
                    DataTable table1 = new DataTable("Expense");
                    table1.Columns.Add(new DataColumn("id", System.Type.GetType("System.String")));
                    table1.Columns.Add(new DataColumn("name", System.Type.GetType("System.String")));
                    table1.Columns.Add(new DataColumn("price", System.Type.GetType("System.String")));
                    table1.Columns.Add(new DataColumn("ues", System.Type.GetType("System.String")));
                    table1.Columns.Add(new DataColumn("insert_date_time", System.Type.GetType("System.String")));
                    table1.Columns.Add(new DataColumn("mome", System.Type.GetType("System.String")));

                    while (reader1.Read())
                    {
                        DataRow row = table1.NewRow();
                        row["id"] = reader1[0];
                        row["name"] = reader1["name"];
                        row["price"] = reader1["expenses_price"];
                        row["ues"] = reader1["ues"];
                        row["insert_date_time"] = reader1["insert_date_time"];
                        row["mome"] = reader1["mome"];
                        table1.Rows.Add(row);
                    }
                    dataset.Tables.Add(table1);
                }
            }
            if (day == "" && month != "")
            {
                // Works like the day query, but dateadd(m,1,...) extends the range one calendar
                // month from the parsed value. The caller must pass the start of a month to get
                // that whole month.
                sqlcmd4 = "select EXPENSES.id,EMPLOYEE.name,EXPENSES.expenses_price,EXPENSES.ues,EXPENSES.insert_date_time,EXPENSES.mome from dbo.EXPENSES inner join dbo.EMPLOYEE on EXPENSES.emp_id = EMPLOYEE.id where insert_date_time between '" + System.Convert.ToDateTime(month) + "' and dateadd(m,1,'" + System.Convert.ToDateTime(month) + "') order by insert_date_time";
                using (SqlDataReader reader2 = dr.GetSqlDataReader(sqlcmd4))
                {
                    DataTable table2 = new DataTable("Expense");
                    table2.Columns.Add(new DataColumn("id", System.Type.GetType("System.String")));
                    table2.Columns.Add(new DataColumn("name", System.Type.GetType("System.String")));
                    table2.Columns.Add(new DataColumn("price", System.Type.GetType("System.String")));
                    table2.Columns.Add(new DataColumn("ues", System.Type.GetType("System.String")));
                    table2.Columns.Add(new DataColumn("insert_date_time", System.Type.GetType("System.String")));
                    table2.Columns.Add(new DataColumn("mome", System.Type.GetType("System.String")));

                    while (reader2.Read())
                    {
                        DataRow row = table2.NewRow();
                        row["id"] = reader2[0];
                        row["name"] = reader2["name"];
                        row["price"] = reader2["expenses_price"];
                        row["ues"] = reader2["ues"];
                        row["insert_date_time"] = reader2["insert_date_time"];
                        row["mome"] = reader2["mome"];
                        table2.Rows.Add(row);
                    }
                    dataset.Tables.Add(table2);
                }
            }
            return dataset;
        }
        /// <summary>
        /// Removes the expense whose id matches, comparing the id as a quoted string literal.
        /// </summary>
        public void Delete(string id)
        { 
            DataBaseDrHelp dr = new DataBaseDrHelp();
            dr.RunSql("delete EXPENSES where id ='" + EscapeSql(id) + "'");
        }
        
        /// <summary>
        /// Returns the daily total when only day is set and the monthly total when only month is
        /// set. When both equal the 1900-1-1 marker, it returns today's total from sqlcmd1. When
        /// both are set, no query runs and 0 is returned.
        /// </summary>
        public int GetAllExpenses(DateTime day,DateTime month)
        {
            string dayExpenses = "select sum(expenses_price) as ff from dbo.EXPENSES where insert_date_time between '" + day + "' and dateadd(d,1,'" + day + "')";
            string monthExpenses = "select sum(expenses_price) as ff from dbo.EXPENSES where insert_date_time between '" + month + "' and dateadd(m,1,'" + month + "') ";
            int returnvalue=0;
            // A date whose short-date text equals 1900-1-1 counts as not supplied. The check
            // compares formatted text, so it follows the current culture's short date format.
            if (day.ToShortDateString() != "1900-1-1" & month.ToShortDateString() == "1900-1-1")
            {
                DataBaseDrHelp DB1 = new DataBaseDrHelp();
                returnvalue = DB1.RunSqlReturn(dayExpenses);
            }
            if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() != "1900-1-1")
            {
                DataBaseDrHelp DB1 = new DataBaseDrHelp();
                returnvalue = DB1.RunSqlReturn(monthExpenses);
            }
            if (day.ToShortDateString() == "1900-1-1" && month.ToShortDateString() == "1900-1-1")
            {
                DataBaseDrHelp DB1 = new DataBaseDrHelp();
                returnvalue = DB1.RunSqlReturn(sqlcmd1);
            }
            return returnvalue;
        }

        /// <summary>
        /// Returns every EMPLOYEE row as a DataSet.
        /// </summary>
        public System.Data.DataSet GetAllEmplyee()
        { 
            DataBaseDrHelp dr = new DataBaseDrHelp();
            return dr.GetDs(sqlcmd2);
        }
        /// <summary>
        /// 领瓶
        /// </summary>
        public void Tack_bottle(string name,string id)
        {
            // Writes the escaped name into TACK_BOTTLEER of the order with the given id. An id
            // that matches nothing updates no rows.
            string sqlcom = "update orders set TACK_BOTTLEER = '" + EscapeSql(name) + "' where id = '" + EscapeSql(id) + "'";
            DataBaseDrHelp dr = new DataBaseDrHelp();
            dr.RunSql(sqlcom);
        }

        public void Delivery_bottle(string name, string id)
        {
            // Does the same as Tack_bottle, but records the name in DELI_BOTTLEER.
            string sqlcom = "update orders set DELI_BOTTLEER = '" + EscapeSql(name) + "' where id = '" + EscapeSql(id) + "'";
            DataBaseDrHelp dr = new DataBaseDrHelp();
            dr.RunSql(sqlcom);
        }
    }
}
