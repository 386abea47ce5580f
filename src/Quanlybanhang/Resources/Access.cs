/*
 * Reads and writes a password-protected Jet database over OLE DB, and spells amounts out in
 * Vietnamese words. Each connection string joins a database path, a decrypted password and a
 * suffix read from StringPool. ExecuteQuery and the WithCount/AndRepair updates open and close
 * their own connection. Between BeginTran and CommitTran or RoleBackTran, QueryTable and the
 * RepairOnly/Counted updates reuse the single Connection left open. The compact methods rebuild a
 * database file into a temporary copy through JRO and swap it in. NumberToWords cuts a number into
 * three-digit groups, names each one with Doi_ten_hang and Chu_tiep, adds a scale word from
 * Doi_ten_don_vi, then trims the leading filler words.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using JRO;

namespace Resources
{
    /// <summary>
    /// Every instance keeps its own Connection, Command and tables, but ConnectionString is static,
    /// so the connection most recently opened by any instance decides what the update methods test
    /// it against.
    /// </summary>
    class OleDbDataAccessBase
    {
        /// <summary>
        /// This is set by OpenConnection or OpenProtectedConnection and read by every update
        /// method. If nothing has opened a connection yet it is null.
        /// </summary>
        protected static string ConnectionString;
        protected OleDbDataAdapter DataAdapter;
        protected OleDbCommand Command;
        protected OleDbConnection Connection;
        /// <summary>
        /// This holds the working table filled by FillTable; it is replaced with a new table on
        /// each call.
        /// </summary>
        private DataTable Data_Table_Bien;
        /// <summary>
        /// This holds the result handed back by ExecuteQuery and QueryTable; each call first resets
        /// it to null.
        /// </summary>
        private DataTable Data_Table;
        /// <summary>
        /// The password is worked out once per instance, when the object is built, and is placed
        /// after "Database Password=" in every connection string this class creates.
        /// </summary>
        private string pass_encrypt = KetNoiDuLieu.KetNoiDuLieu.Decrypt("ENCRYPTED_DB_PASSWORD", "DECRYPTION_KEY");

        public OleDbDataAccessBase()
        {

        }

        /// <summary>
        /// Compacts the file at Form1.str_DuongDanDuLieu. Any failure, including a locked or
        /// missing file, is swallowed without a signal to the caller.
        /// </summary>
        public void CompactMainDatabase()
        {
            try
            {
                string Original_DB = Quanlybanhang.Form1.str_DuongDanDuLieu;
                // The same StringPool temp path is used by both compact methods, so two
                // compactions running at once would overwrite each other's temp file.
                string Temp_DB = StringPool.ReadString(105269);
                string Source_DB = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Original_DB + ";Jet OLEDB:Database Password=" + pass_encrypt + StringPool.ReadString(105444);
                string Destination_DB = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Temp_DB + ";Jet OLEDB:Database Password=" + pass_encrypt + StringPool.ReadString(105444);
                // JRO CompactDatabase fails if the destination file already exists, so any
                // leftover temp file from an earlier run is deleted first.
                if (File.Exists(Temp_DB))
                {
                    File.Delete(Temp_DB);
                }
                JetEngine jt = new JetEngineClass();
                jt.CompactDatabase(Source_DB, Destination_DB);
                // The compacted temp file takes the place of the original file, and the temp file
                // is gone afterwards. Passing null means no backup copy of the old file is kept.
                File.Replace(Temp_DB, Original_DB, null);
            }
            catch { }
        }

        /// <summary>
        /// This works the same way as CompactMainDatabase, but the source path comes from
        /// StringPool. The update methods check ConnectionString for that same string.
        /// </summary>
        public void CompactBackupDatabase()
        {
            try
            {
                string Original_DB = StringPool.ReadString(105447);
                string Temp_DB = StringPool.ReadString(105269);
                string Source_DB = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Original_DB + ";Jet OLEDB:Database Password=" + pass_encrypt + StringPool.ReadString(105444);
                string Destination_DB = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Temp_DB + ";Jet OLEDB:Database Password=" + pass_encrypt + StringPool.ReadString(105444);
                if (File.Exists(Temp_DB))
                {
                    File.Delete(Temp_DB);
                }
                JetEngine jt = new JetEngineClass();
                jt.CompactDatabase(Source_DB, Destination_DB);
                File.Replace(Temp_DB, Original_DB, null);
            }
            catch { }
        }

        //Create connection

        public bool OpenConnection()
        {
            try
            {
                ConnectionString = "provider=microsoft.jet.oledb.4.0;" + "data source=" + Quanlybanhang.Form1.str_DuongDanDuLieu + ";Jet OLEDB:Database Password=" + pass_encrypt + StringPool.ReadString(105444);
                Connection = new OleDbConnection(ConnectionString);
                Connection.Open();
               
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works like OpenConnection, but the provider and path part of the string comes from
        /// StringPool instead of Form1.
        /// </summary>
        public bool OpenProtectedConnection()
        {
            try
            {
                ConnectionString = StringPool.ReadString(105638) + pass_encrypt + StringPool.ReadString(105444);
                Connection = new OleDbConnection(ConnectionString);
                Connection.Open();

                return true;

            }
            catch
            {
                return false;

            }

        }

        /// <summary>
        /// If Connection was never assigned, the resulting exception is caught here, so calling
        /// this is harmless even when no connection exists.
        /// </summary>
        public void CloseConnection()
        {
            try
            {

                Connection.Close();
            }
            catch { }
        }

        /// <summary>
        /// The adapter runs the command on whatever Connection currently holds. If the query fails,
        /// the empty table created first is returned, so the result is never null.
        /// </summary>
        protected DataTable FillTable(string sql, params object[] values)
        {
            Data_Table_Bien = new DataTable();
            try
            {
                DataAdapter = new OleDbDataAdapter(NewCommand(sql, values));
                DataAdapter.Fill(Data_Table_Bien);
            }
            catch
            {

            }
            return Data_Table_Bien;
        }

        /// <summary>
        /// Opens its own connection, fills and closes it. It returns null only if the connection
        /// could not be opened. If the query itself fails, it returns an empty table.
        /// </summary>
        public DataTable ExecuteQuery(string sql, params object[] values)
        {

            Data_Table = null;
            try
            {
                if (OpenConnection())
                {
                  
                    Data_Table = FillTable(sql, values);
                    CloseConnection();
                }
            }
            catch { }
            return Data_Table;
        }

 
        /// <summary>
        /// This is a self-contained write: it opens, runs the caller's statement, may run a
        /// follow-up, then closes. It returns false if the open fails or either statement throws.
        /// The connection is closed in both outcomes.
        /// </summary>
        public bool ExecuteUpdateWithCount(string sql, params object[] values)
        {

            if (OpenConnection())
            {
                try
                {
                    Command = NewCommand(sql, values);

                    Command.ExecuteNonQuery();
                    // The follow-up statement from StringPool runs only when the connection string
                    // lacks the marker string and the caller's SQL lacks a second marker. It uses
                    // the same connection, right after the main statement succeeds.
                    if (ConnectionString.Contains(StringPool.ReadString(105447)) == false)
                    {
                        
                        if (sql.Contains(StringPool.ReadString(105802)) == false)
                        {
                            Command = new OleDbCommand(StringPool.ReadString(105835), Connection);
                            Command.ExecuteNonQuery();
                        }
                    }
                CloseConnection();
                }
             catch
                {
                    CloseConnection();
                
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// This has the same behaviour as ExecuteUpdateWithCount: it opens, executes, runs the
        /// conditional follow-up, and closes. It returns false on any failure.
        /// </summary>
        public bool ExecuteUpdateAndRepair(string sql, params object[] values)
        {

            if (OpenConnection())
            {
                try
                {
                    Command = NewCommand(sql, values);

                    Command.ExecuteNonQuery();
                     
                    if (ConnectionString.Contains(StringPool.ReadString(105447)) == false)
                    {
                        if (sql.Contains(StringPool.ReadString(105802)) == false)
                        {

                            Command = new OleDbCommand(StringPool.ReadString(105835), Connection);
                            Command.ExecuteNonQuery();
                        }
                    }
                 
                    CloseConnection();
                }
                catch
                {
                    CloseConnection();

                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// This does not open or close anything. It relies on the connection already left open, for
        /// example by BeginTran, so reads inside a transaction can see its uncommitted writes.
        /// </summary>
        public DataTable QueryTable(string sql, params object[] values)
        {

            Data_Table = null;
            try
            {
     
                Data_Table = FillTable(sql, values);
              
            }
            catch { }
            return Data_Table;
        }

        //Ham thuc hien cap nhat hoac xoa du lieu


        public bool ExecuteUpdateRepairOnly(string sql, params object[] values)
        {
            try
            {
                Command = NewCommand(sql, values);
                Command.ExecuteNonQuery();
                if (ConnectionString.Contains(StringPool.ReadString(105447)) == false)
                {
                    if (sql.Contains(StringPool.ReadString(105802)) == false)
                    {

                        Command = new OleDbCommand(StringPool.ReadString(105835), Connection);
                        Command.ExecuteNonQuery();
                    }
                }
                    
            }
            catch
            {

                return false;
            }

            return true;
        }
        /// <summary>
        /// This is identical to ExecuteUpdateRepairOnly: no open or close, the conditional
        /// follow-up statement, and false on any exception.
        /// </summary>
        public bool ExecuteUpdateCounted(string sql, params object[] values)
        {
            try
            {
                Command = NewCommand(sql, values);
                Command.ExecuteNonQuery();
                if (ConnectionString.Contains(StringPool.ReadString(105447)) == false)
                {
                   
                    if (sql.Contains(StringPool.ReadString(105802)) == false)
                    {

                        Command = new OleDbCommand(StringPool.ReadString(105835), Connection);
                        Command.ExecuteNonQuery();
                    }
                }
                   
            }
            catch
            {

                return false;
            }

            return true;
        }



        // The command of sql, with values for its "?" placeholders, in order
        private OleDbCommand NewCommand(string sql, object[] values)
        {
            OleDbCommand command = new OleDbCommand(sql, Connection);
            // OLE DB binds parameters by position, not by name. The shared name "?" does not
            // matter, but the order of values must match the order of the placeholders in the SQL.
            foreach (object value in values)
            {
                command.Parameters.AddWithValue("?", value);
            }
            return command;
        }

        //Giao dịch: mở kết nối và bắt đầu, rồi ghi nhận hoặc hủy các lệnh đã chạy trên kết nối đó
        public bool BeginTran()
        {
            if (!OpenConnection())
            {
                return false;
            }
            try
            {
                Command = new OleDbCommand("BEGIN TRANSACTION", Connection);
                Command.ExecuteNonQuery();
            }
            catch
            {
                CloseConnection();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both outcomes close the connection: success closes it directly, and a failed COMMIT
        /// closes it through RoleBackTran. A new BeginTran is therefore needed for each
        /// transaction.
        /// </summary>
        public bool CommitTran()
        {
            try
            {
                Command = new OleDbCommand("COMMIT", Connection);
                Command.ExecuteNonQuery();
            }
            catch
            {
                RoleBackTran();
                return false;
            }
            CloseConnection();
            return true;
        }

        /// <summary>
        /// A failed ROLLBACK is ignored. The connection is still closed, so later calls start from
        /// a closed state.
        /// </summary>
        public void RoleBackTran()
        {
            try
            {
                Command = new OleDbCommand("ROLLBACK", Connection);
                Command.ExecuteNonQuery();
            }
            catch { }
            CloseConnection();
        }



        /// <summary>
        /// Maps one digit character to its Vietnamese word. Any other input, such as "" or "-",
        /// gives an empty string.
        /// </summary>
        private static string Chu_tiep(string s)
        {
            string kq = "";

            switch (s)
            {
                case ("1"):
                    kq = "một";
                    break;
                case ("0"):
                    kq = "không";
                    break;
                case ("2"):
                    kq = "hai";
                    break;
                case ("3"):
                    kq = "ba";
                    break;
                case ("4"):
                    kq = "bốn";
                    break;
                case ("5"):
                    kq = "năm";
                    break;
                case ("6"):
                    kq = "sáu";
                    break;
                case ("7"):
                    kq = "bảy";
                    break;
                case ("8"):
                    kq = "tám";
                    break;
                case ("9"):
                    kq = "chín";
                    break;

            }
            return kq;
        }

        /// <summary>
        /// Maps a group's position, counted from the right and starting at 1, to the scale word
        /// placed after it. For example, "2" gives "nghìn" and "3" gives "triệu". Position "1" and
        /// any value the code does not match give an empty string.
        /// </summary>
        private static string Doi_ten_don_vi(string s)
        {
            string kq = "";
            if (s.Equals("1"))
            {

                kq = "";

            }
            if (s.Equals("2"))
            {

                kq = "nghìn";


            }
            if (s.Equals("3"))
            {
                kq = "triệu";

            }

            if (s.Equals("4"))
            {
                kq = "tỷ";


            }
            if (s.Equals("5"))
            {

                kq = "triệu";


            }

            if (s.Equals("6"))
            {


                kq = "đồng";

            }

            if (s.Equals("7"))
            {


                kq = "lẻ";

            }

            return kq;

        }



        /// <summary>
        /// Spells out a three-digit group. The conditions below are checked one after another, and
        /// the last one that matches sets kq. Input that is not exactly three characters, or is
        /// "000", gives "".
        /// </summary>
        private static string Doi_ten_hang(string s)
        {
            string kq = "";
            if (s.Equals("000"))
            {

                return "";

            }
            if (s.Length == 3)
            {
                string tram = s.Trim().Substring(0, 1).ToString().Trim();
                string chuc = s.Trim().Substring(1, 1).ToString().Trim();
                string donvi = s.Trim().Substring(2, 1).ToString().Trim();
                // Example "001": tram and chuc are "0", so kq becomes "không trăm lẻ một ". No
                // later condition matches, because they need a tens digit of 1 or more, or a
                // hundreds digit above 0.
                if (tram.Equals("0"))
                {
                    if (chuc.Equals("0"))
                    {

                        kq = "không trăm lẻ " + Chu_tiep(donvi.ToString().Trim()) + " ";
                    }
                }

                if (tram.Equals("0") == false && chuc.Equals("0"))
                {
                    if (donvi.Equals("0"))
                    {
                        kq = Chu_tiep(tram.ToString().Trim()).Trim() + " trăm ";

                    }
                }



                if (tram.Equals("0") == false)
                {
                    if (chuc.Equals("0"))
                    {
                        if (donvi.Equals("0") == false)
                        {

                            kq = Chu_tiep(tram.ToString().Trim()).Trim() + " trăm lẻ " + Chu_tiep(donvi.Trim()).Trim() + " ";
                        }
                    }
                }


                // When the units digit is 5 after a tens digit of 2 or more, the text uses "lăm"
                // instead of "năm". The donvi != "5" checks here leave that case to the branch at
                // 526.
                if (tram.Equals("0") && Convert.ToInt32(chuc) > 1)
                {

                    if (Convert.ToInt32(donvi) > 0)
                    {
                        if (donvi.Equals("5") == false)
                        {
                            kq = "không trăm " + Chu_tiep(chuc.Trim()).Trim() + " mươi " + Chu_tiep(donvi.Trim()).Trim() + " ";
                        }
                    }

                }



                //TH: 0X0
                if (tram.Equals("0"))
                {
                    if (Convert.ToInt32(chuc) > 1)
                    {

                        if (donvi.Equals("0"))
                        {
                            kq = "không trăm " + Chu_tiep(chuc.Trim()).Trim() + " mươi ";

                        }

                    }


                }
                if (tram.Equals("0") && Convert.ToInt32(chuc) > 1)
                {
                    if (donvi.Equals("5"))
                    {
                        kq = "không trăm " + Chu_tiep(chuc.Trim()).Trim() + " mươi lăm";

                    }

                }

                // When the tens digit is 1, the text for the tens part is read from StringPool
                // instead of being built from Chu_tiep.
                if (tram.Equals("0"))
                {

                    if (chuc.Equals("1"))
                    {
                        if (donvi.Equals("0"))
                        {
                            kq = StringPool.ReadString(106227);

                        }


                    }
                }

                if (tram.Equals("0"))
                {

                    if (chuc.Equals("1"))
                    {

                        if (Convert.ToInt32(donvi) > 0)
                        {
                            if (donvi.Equals("5") == false)
                            {
                                kq = StringPool.ReadString(106227) + Chu_tiep(donvi.Trim()).Trim() + " ";
                            }

                        }
                    }
                }

                if (tram.Equals("0"))
                {

                    if (chuc.Equals("1"))
                    {

                        if (donvi.Equals("5"))
                        {
                            kq = StringPool.ReadString(106262);
                        }
                    }
                }


                // Example "234": tram 2 > 0, chuc 3 > 1, donvi 4 is neither 0 nor 5, so kq becomes
                // "hai trăm ba mươi bốn ".
                if (Convert.ToInt32(tram) > 0)
                {
                    if (Convert.ToInt32(chuc) > 1)
                    {

                        if (Convert.ToInt32(donvi) > 0)
                        {
                            if (donvi.Equals("5") == false)
                            {
                                kq = Chu_tiep(tram.Trim()).Trim() + " trăm " + Chu_tiep(chuc.Trim()).Trim() + " mươi " + Chu_tiep(donvi.Trim()).Trim() + " ";
                            }
                        }
                    }
                }

                if (Convert.ToInt32(tram) > 0)
                {
                    if (Convert.ToInt32(chuc) > 1)
                    {
                        if (donvi.Equals("0"))
                        {
                            kq = Chu_tiep(tram.Trim()).Trim() + " trăm " + Chu_tiep(chuc.Trim()).Trim() + " mươi ";

                        }

                    }
                }

                if (Convert.ToInt32(tram) > 0)
                {
                    if (Convert.ToInt32(chuc) > 1)
                    {
                        if (donvi.Equals("5"))
                        {

                            kq = Chu_tiep(tram.Trim()).Trim() + " trăm " + Chu_tiep(chuc.Trim()).Trim() + " mươi lăm";


                        }

                    }
                }

                if (Convert.ToInt32(tram) > 0)
                {

                    if (chuc.Equals("1"))
                    {
                        if (Convert.ToInt32(donvi) > 0)
                        {
                            if (donvi.Equals("5") == false)
                            {

                                kq = Chu_tiep(tram.Trim()).Trim() + StringPool.ReadString(106305) + Chu_tiep(donvi.Trim()).Trim() + " ";
                            }
                        }
                    }
                }


                if (Convert.ToInt32(tram) > 0)
                {

                    if (chuc.Equals("1"))
                    {

                        if (donvi.Equals("0"))
                        {
                            kq = Chu_tiep(tram.Trim()).Trim() + StringPool.ReadString(106305);
                        }
                    }
                }

                if (Convert.ToInt32(tram) > 0)
                {

                    if (chuc.Equals("1"))
                    {

                        if (donvi.Equals("5"))
                        {
                            kq = Chu_tiep(tram.Trim()).Trim() + " trăm mười lăm ";
                        }
                    }
                }
            }
            return kq;
        }




        /// <summary>
        /// Dots are removed before parsing, so "1.234.567" becomes 1234567. A zero value returns
        /// early, with its own fixed text.
        /// </summary>
        public string NumberToWords(string amount)
        {

            double value = Convert.ToDouble(amount.Replace(".", ""));


            if (value == 0)
            {
                return "Không đồng";
            }

            string words, s1, s2, sodu;
            string sign;
            if (value < 0)
            {
                sign = "âm ";
            }
            else
            {
                sign = "";
            }
            double rounded = Math.Round(value, 0);
            string temp = System.Convert.ToString(rounded);

            // ten counts the full three-digit groups and sohangdu counts the leading digits left
            // over. For example, "1234567" has length 7, which gives ten = 2 and sohangdu = 1.
            int ten = temp.Length / 3;
            int sohangdu = temp.Length - (ten * 3);


            s1 = "";
            s2 = "";
            sodu = "";
            sign = "";
            // The leading partial group is padded to three digits, so "1" becomes "001". When
            // there is no partial group, "000" stands in for it and s1 stays empty.
            if (sohangdu == 1)
            {
                s2 = "00" + rounded.ToString().Trim().Substring(0, 1).Trim();

            }
            if (sohangdu == 2)
            {
                s2 = "0" + rounded.ToString().Trim().Substring(0, 2).Trim();
            }
            if (sohangdu == 0)
            {
                s2 = "000";
            }


            if (rounded.ToString().Length > 2)
            {
                // sodu holds the remaining full groups: in the example, "234567". For numbers of
                // one or two digits it stays empty, and the loop below does not run, because ten
                // is 0.
                sodu = rounded.ToString().Trim().Substring(sohangdu, rounded.ToString().Length - sohangdu).Trim();

            }

            int groupCount = ten + 1;
            if (sohangdu > 0)
            {
                // In the example, the group "001" at position 3 gives "không trăm lẻ một triệu".
                s1 = Doi_ten_hang(s2).ToString().Trim() + " " + Doi_ten_don_vi(groupCount.ToString().Trim());

            }


            int groupsLeft = ten;
            int donvi = ten;
            int dem = 1;
            string group;
            string groupCopy;
            while (groupsLeft > 0)
            {

                group = sodu.Trim().Substring(0, 3).Trim();
                groupCopy = group;
                s1 = s1.Trim() + " " + Doi_ten_hang(group.Trim()).Trim();

                // ten is reused here as the position of the current group, counting down from
                // donvi to 1. In the example, "234" gets 2 ("nghìn") and "567" gets 1 (""). An
                // all-zero group gets no scale word.
                ten = (donvi + 1) - dem;



                if (groupCopy.Equals("000") == false)
                {
                    s1 = s1.Trim() + " " + Doi_ten_don_vi(ten.ToString().Trim()).Trim();

                }

                sodu = sodu.Trim().Substring(3, sodu.Trim().Length - 3);
                groupsLeft = groupsLeft - 1;
                dem = dem + 1;

            }
            // Removes the padding words at the front: the 10 characters "không trăm", then a
            // leading "lẻ". In the example, the text becomes "một triệu hai trăm ba mươi bốn nghìn
            // năm trăm sáu mươi bảy".
            if (s1.Trim().Substring(0, 1).Equals("k"))
            {
                s1 = s1.Trim().Substring(10, s1.Trim().Length - 10).Trim();
            }
            if (s1.Trim().Substring(0, 1).Equals("l"))
            {
                s1 = s1.Trim().Substring(2, s1.Trim().Length - 2).Trim();
            }
            if (s1.Trim().Length > 0)
            {
                // Capitalises the first letter and adds " đồng.". The outer Trim removes the space
                // left in front when sign is empty.
                words = sign.Trim() + " " + s1.Trim().Substring(0, 1).Trim().ToUpper() + s1.Trim().Substring(1, s1.Trim().Length - 1).Trim() + " đồng.";
            }
            else
            {
                words = "";

            }
            return (words.ToString().Trim());

        }



    }
}
