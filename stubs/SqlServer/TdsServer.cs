// Stand-in for SQL Server: speaks TDS 7.4 without encryption on 127.0.0.1 and hands the SQL to
// SQLite. It knows only what System.Data.SqlClient sends for this library: PRELOGIN, LOGIN7, SQL
// batches and sp_executesql, with int, decimal, datetime, varchar and nvarchar values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStub
{
    public class TdsServer
    {
        // Chinese_PRC_CI_AS with sort id 198: code page 936.
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0xC6 };
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);

        readonly TcpListener listener;
        readonly SqliteConnection db;
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly Encoding gbk;

        public TdsServer(int port, string databaseFile, string schemaFile)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            gbk = Encoding.GetEncoding(936);
            db = new SqliteConnection("Data Source=" + databaseFile);
            db.Open();
            using (SqliteCommand count = new SqliteCommand("select count(*) from sqlite_master", db))
            {
                if ((long)count.ExecuteScalar() == 0)
                {
                    foreach (string statement in File.ReadAllText(schemaFile).Split(';'))
                    {
                        if (statement.Trim() == "")
                            continue;
                        using (SqliteCommand create = new SqliteCommand(SqlTranslator.Translate(statement), db))
                            create.ExecuteNonQuery();
                    }
                }
            }
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
                foreach (TcpClient client in clients)
                    client.Close();
            lock (db)
                db.Close();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            int packetSize = 4096;
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    while (true)
                    {
                        byte type;
                        byte[] message = ReadMessage(stream, out type);
                        Tokens answer = new Tokens();
                        // Packet types other than these, such as an attention, get no reply here.
                        // SQL Server acknowledges an attention with a DONE token that carries the
                        // attention bit.
                        if (type == 0x12)
                            PreLogin(answer);
                        else if (type == 0x10)
                            packetSize = Login(message, answer);
                        else if (type == 0x01)
                            Run(answer, Encoding.Unicode.GetString(message, HeadersLength(message), message.Length - HeadersLength(message)), null);
                        else if (type == 0x03)
                            Rpc(message, answer);
                        else
                            continue;
                        Send(stream, answer.ToArray(), packetSize);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (clients)
                    clients.Remove(client);
            }
        }

        static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            while (true)
            {
                stream.ReadExactly(header, 0, 8);
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                stream.ReadExactly(body, 0, body.Length);
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        static void Send(Stream stream, byte[] payload, int packetSize)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int length = Math.Min(packetSize - 8, payload.Length - offset);
                bool last = offset + length == payload.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = id++;
                Buffer.BlockCopy(payload, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < payload.Length);
        }

        static void PreLogin(Tokens answer)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then the terminator.
            byte[][] options = { new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                answer.Byte((byte)i).Byte((byte)(offset >> 8)).Byte((byte)offset).Byte(0).Byte((byte)options[i].Length);
                offset += options[i].Length;
            }
            answer.Byte(0xFF);
            foreach (byte[] option in options)
                answer.Bytes(option);
        }

        /// <summary>
        /// Any login is accepted: the user name and password are never read, and the database name
        /// is echoed without checking that it exists. SQL Server rejects such a login with a
        /// login-failed error.
        /// </summary>
        static int Login(byte[] login, Tokens answer)
        {
            int packetSize = BitConverter.ToInt32(login, 8);
            int databaseOffset = BitConverter.ToUInt16(login, 68), databaseLength = BitConverter.ToUInt16(login, 70);
            string database = databaseLength == 0 ? "master" : Encoding.Unicode.GetString(login, databaseOffset, databaseLength * 2);
            answer.EnvChange(1, database, "master");
            answer.Byte(0xE3).UShort(3 + Collation.Length).Byte(7).Byte((byte)Collation.Length).Bytes(Collation).Byte(0);
            answer.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            string name = "SQL Server stand-in";
            answer.Byte(0xAD).UShort(1 + 4 + 1 + name.Length * 2 + 4).Byte(1).Bytes(new byte[] { 0x74, 0, 0, 0x04 })
                .BVarChar(name).Bytes(new byte[] { 0x10, 0, 0x03, 0xE8 });
            answer.Done(0xFD, 0, 0);
            return packetSize;
        }

        static int HeadersLength(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        void Rpc(byte[] message, Tokens answer)
        {
            // Past the headers: FFFF, proc id 10 (sp_executesql) and 2 option bytes.
            int p = HeadersLength(message) + 6;
            string statement = null;
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            // Every RPC is treated as sp_executesql, and the procedure name or id is never read.
            // The second parameter, which holds the parameter declarations, is dropped, so
            // parameters get their types from their TDS values only. SQL Server runs the procedure
            // it is asked for and types parameters by those declarations.
            for (int index = 0; p < message.Length; index++)
            {
                string name = Encoding.Unicode.GetString(message, p + 1, message[p] * 2);
                p += 1 + message[p] * 2 + 1;
                object value = ReadValue(message, ref p);
                if (index == 0)
                    statement = (string)value;
                else if (index > 1)
                    parameters.Add(new SqliteParameter(name, value));
            }
            Run(answer, statement, parameters);
        }

        /// <summary>Reads one parameter's TYPE_INFO and value, as SQLite takes it.</summary>
        object ReadValue(byte[] m, ref int p)
        {
            byte type = m[p++];
            if (type == 0x26 || type == 0x6A || type == 0x6C || type == 0x6F)
            {
                byte scale = 0;
                p++;
                if (type != 0x26 && type != 0x6F)
                {
                    scale = m[p + 1];
                    p += 2;
                }
                int length = m[p++];
                int at = p;
                p += length;
                if (length == 0)
                    return DBNull.Value;
                if (type == 0x26)
                    return length == 8 ? BitConverter.ToInt64(m, at) : length == 4 ? BitConverter.ToInt32(m, at) : length == 2 ? BitConverter.ToInt16(m, at) : m[at];
                if (type == 0x6F)
                    return SqlTranslator.FormatDate(Epoch.AddDays(BitConverter.ToInt32(m, at)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, at + 4) * 10 / 3.0)));
                byte[] magnitude = new byte[16];
                Buffer.BlockCopy(m, at + 1, magnitude, 0, length - 1);
                decimal number = new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4), BitConverter.ToInt32(magnitude, 8), m[at] == 0, scale);
                return (double)number;
            }
            if (type == 0xA7 || type == 0xE7)
            {
                p += 2 + 5;
                int length = BitConverter.ToUInt16(m, p);
                p += 2;
                if (length == 0xFFFF)
                    return DBNull.Value;
                p += length;
                return (type == 0xA7 ? gbk : Encoding.Unicode).GetString(m, p - length, length);
            }
            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
        }

        /// <summary>Runs SQL on SQLite and writes its result sets, or its error, as tokens.</summary>
        void Run(Tokens answer, string sql, List<SqliteParameter> parameters)
        {
            bool rpc = parameters != null;
            byte done = (byte)(rpc ? 0xFF : 0xFD);
            Tokens results = new Tokens();
            int status = 0;
            try
            {
                lock (db)
                {
                    using (SqliteCommand command = new SqliteCommand(SqlTranslator.Translate(sql), db))
                    {
                        if (rpc)
                            command.Parameters.AddRange(parameters);
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            do
                            {
                                if (reader.FieldCount > 0)
                                    WriteResultSet(results, reader, done);
                            } while (reader.NextResult());
                            if (reader.RecordsAffected >= 0)
                                results.Done(done, 0x10, reader.RecordsAffected);
                            else
                                results.Done(done, 0, 0);
                        }
                    }
                }
                answer.Bytes(results.ToArray());
            }
            catch (Exception e)
            {
                // Every failure goes out as error 50000 with severity 16 and state 1, carrying
                // SQLite's own message. SQL Server reports the real error number and its own
                // message text, so SqlException.Number is always 50000 here.
                answer.Error(e.Message);
                if (!rpc)
                    answer.Done(0xFD, 0x02, 0);
                status = 0x02;
            }
            if (rpc)
                answer.Byte(0x79).Int(0).Done(0xFE, status, 0);
        }

        void WriteResultSet(Tokens w, SqliteDataReader reader, byte done)
        {
            List<object[]> rows = new List<object[]>();
            string[] types = new string[reader.FieldCount];
            System.Data.DataTable schema = reader.GetSchemaTable();
            for (int c = 0; c < reader.FieldCount; c++)
                types[c] = Declared(schema.Rows[c]);
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            w.Byte(0x81).UShort(reader.FieldCount);
            // Columns are described only as int, float, datetime, decimal with precision 38, or
            // nvarchar of 8000 bytes with this fixed collation, each flagged nullable and with no
            // table name. SQL Server sends each column's declared type, precision, length and
            // nullability.
            for (int c = 0; c < reader.FieldCount; c++)
            {
                types[c] = ColumnType(types[c], c, rows);
                w.Int(0).UShort(1);
                if (types[c] == "int")
                    w.Byte(0x26).Byte(4);
                else if (types[c] == "float")
                    w.Byte(0x6D).Byte(8);
                else if (types[c] == "datetime")
                    w.Byte(0x6F).Byte(8);
                else if (types[c].StartsWith("decimal"))
                    w.Byte(0x6A).Byte(17).Byte(38).Byte(Scale(types[c]));
                else
                    w.Byte(0xE7).UShort(8000).Bytes(Collation);
                w.BVarChar(reader.GetName(c));
            }
            foreach (object[] row in rows)
            {
                w.Byte(0xD1);
                for (int c = 0; c < row.Length; c++)
                    WriteValue(w, types[c], row[c]);
            }
            w.Done(done, 0x11, rows.Count);
        }

        /// <summary>The declared type of a table's column, or "" for a computed value.</summary>
        string Declared(System.Data.DataRow column)
        {
            if (!(column["BaseTableName"] is string table) || !(column["BaseColumnName"] is string name))
                return "";
            string type, collation;
            int notNull, primaryKey, autoIncrement;
            SQLitePCL.raw.sqlite3_table_column_metadata(db.Handle, null, table, name, out type, out collation, out notNull, out primaryKey, out autoIncrement);
            return (type ?? "").ToLowerInvariant();
        }

        /// <summary>The TDS type by the declared type; a computed value goes by its value.</summary>
        static string ColumnType(string declared, int c, List<object[]> rows)
        {
            if (declared.Contains("int"))
                return "int";
            if (declared.StartsWith("decimal") || declared.StartsWith("numeric"))
                return declared.Replace(" ", "");
            if (declared.Contains("date"))
                return "datetime";
            if (declared.Contains("char") || declared.Contains("text"))
                return "nvarchar";
            foreach (object[] row in rows)
            {
                if (row[c] is double)
                    return "float";
                if (row[c] is string)
                    return "nvarchar";
            }
            return "int";
        }

        static byte Scale(string decimalType)
        {
            int comma = decimalType.IndexOf(',');
            return comma < 0 ? (byte)0 : byte.Parse(decimalType.Substring(comma + 1).TrimEnd(')'), CultureInfo.InvariantCulture);
        }

        static void WriteValue(Tokens w, string type, object value)
        {
            bool isNull = value is DBNull;
            if (type == "nvarchar")
            {
                if (isNull)
                    w.UShort(0xFFFF);
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    w.UShort(text.Length).Bytes(text);
                }
            }
            else if (isNull)
                w.Byte(0);
            else if (type == "int")
                w.Byte(4).Int(Convert.ToInt32(value, CultureInfo.InvariantCulture));
            else if (type == "float")
                w.Byte(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
            else if (type == "datetime")
            {
                DateTime time = SqlTranslator.ParseDate((string)value).Value;
                int ticks = (int)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3);
                w.Byte(8).Int((time.Date - Epoch).Days).Int(ticks);
            }
            else
            {
                decimal number = Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture), Scale(type), MidpointRounding.AwayFromZero);
                decimal whole = Math.Abs(number) * (decimal)Math.Pow(10, Scale(type));
                int[] bits = decimal.GetBits(decimal.Truncate(whole));
                w.Byte(17).Byte((byte)(number < 0 ? 0 : 1)).Int(bits[0]).Int(bits[1]).Int(bits[2]).Int(0);
            }
        }

        /// <summary>A growing token stream, little-endian as TDS wants it.</summary>
        class Tokens
        {
            readonly MemoryStream buffer = new MemoryStream();

            public Tokens Byte(byte value) { buffer.WriteByte(value); return this; }
            public Tokens Bytes(byte[] value) { buffer.Write(value, 0, value.Length); return this; }
            public Tokens UShort(int value) { return Bytes(BitConverter.GetBytes((ushort)value)); }
            public Tokens Int(int value) { return Bytes(BitConverter.GetBytes(value)); }
            public Tokens BVarChar(string value) { return Byte((byte)value.Length).Bytes(Encoding.Unicode.GetBytes(value)); }
            public byte[] ToArray() { return buffer.ToArray(); }

            public Tokens Done(byte token, int status, long count)
            {
                return Byte(token).UShort(status).UShort(0).Bytes(BitConverter.GetBytes(count));
            }

            public Tokens EnvChange(byte type, string newValue, string oldValue)
            {
                return Byte(0xE3).UShort(3 + 2 * (newValue.Length + oldValue.Length)).Byte(type).BVarChar(newValue).BVarChar(oldValue);
            }

            public Tokens Error(string message)
            {
                byte[] text = Encoding.Unicode.GetBytes(message);
                Byte(0xAA).UShort(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4).Int(50000).Byte(1).Byte(16);
                return UShort(message.Length).Bytes(text).Byte(0).Byte(0).Int(1);
            }
        }
    }
}
