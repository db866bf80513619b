// Stand-in SQL Server: a small TDS server on 127.0.0.1 that speaks just enough of the protocol for
// the program's LINQ to SQL code and hands each statement, as sent, to SQLite (one file per
// catalog). It is not SQL Server; see README.md and shared/TDS-NOTES.md.
// Usage: mono SqlServer.exe <port> <data folder> <schema .sql file>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace GALVEFEN.SqlServerStandIn
{
    public static class Program
    {
        private const string csDateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private static readonly DateTime dtBase = new DateTime(1900, 1, 1);
        private static readonly byte[] bCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static string sDataFolder;
        private static string sSchema;

        public static void Main(string[] args)
        {
            sDataFolder = args[1];
            sSchema = File.ReadAllText(args[2]);
            Directory.CreateDirectory(sDataFolder);
            TcpListener Listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            Listener.Start();
            Console.WriteLine("stand-in SQL Server listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient Client = Listener.AcceptTcpClient();
                new Thread(() => Serve(Client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient _Client)
        {
            SqliteConnection Db = null;
            bool fInTran = false;
            try
            {
                NetworkStream Stream = _Client.GetStream();
                byte iType;
                byte[] bMsg;
                while ((bMsg = ReadMessage(Stream, out iType)) != null)
                {
                    MemoryStream Reply = new MemoryStream();
                    BinaryWriter Wr = new BinaryWriter(Reply, Encoding.Unicode);
                    switch (iType)
                    {
                        case 0x12:  // PRELOGIN: version, and encryption not supported
                            Wr.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 10, 0, 0, 0, 0, 0, 0x02 });
                            break;
                        case 0x10:  // LOGIN7: open the catalog named in the login record
                            // Any login is accepted without reading user or password, and a
                            // catalog with no file gets a new one built from the schema; SQL
                            // Server checks the login and refuses a database that does not exist.
                            string sCatalog = Encoding.Unicode.GetString(bMsg, BitConverter.ToUInt16(bMsg, 68), BitConverter.ToUInt16(bMsg, 70) * 2);
                            Db = OpenCatalog(sCatalog);
                            Wr.Write((byte)0xE3); Wr.Write((ushort)8); Wr.Write((byte)7); Wr.Write((byte)5); Wr.Write(bCollation); Wr.Write((byte)0);
                            byte[] bName = Encoding.Unicode.GetBytes("StandIn");
                            Wr.Write((byte)0xAD); Wr.Write((ushort)(10 + bName.Length));
                            Wr.Write((byte)1); Wr.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                            Wr.Write((byte)(bName.Length / 2)); Wr.Write(bName); Wr.Write(new byte[] { 1, 0, 0, 0 });
                            WriteDone(Wr, 0xFD, 0, 0);
                            break;
                        case 0x01:  // SQL batch
                            int iStart = BitConverter.ToInt32(bMsg, 0);
                            Execute(Db, Encoding.Unicode.GetString(bMsg, iStart, bMsg.Length - iStart), new List<SqliteParameter>(), Wr, 0xFD);
                            break;
                        case 0x03:  // RPC: sp_executesql
                            List<SqliteParameter> Params = new List<SqliteParameter>();
                            string sSql = ReadRpc(bMsg, Params);
                            Execute(Db, sSql, Params, Wr, 0xFE);
                            break;
                        case 0x0E:  // transaction manager: 5 begin, 7 commit, 8 rollback
                            ushort iRequest = BitConverter.ToUInt16(bMsg, BitConverter.ToInt32(bMsg, 0));
                            string sTran = iRequest == 5 ? "BEGIN" : iRequest == 7 ? "COMMIT" : iRequest == 8 ? "ROLLBACK" : null;
                            // A transaction request gets only a DONE token, without the
                            // transaction ENVCHANGE that SQL Server sends. A begin while one is
                            // open, or a commit or rollback with none, changes nothing.
                            if (sTran != null && (iRequest == 5) != fInTran)
                            {
                                new SqliteCommand(sTran, Db).ExecuteNonQuery();
                                fInTran = iRequest == 5;
                            }
                            WriteDone(Wr, 0xFD, 0, 0);
                            break;
                        default:
                            WriteDone(Wr, 0xFD, 0, 0);
                            break;
                    }
                    Send(Stream, Reply.ToArray());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("connection ended: " + e.Message);
            }
            if (Db != null)
                Db.Close();
            _Client.Close();
        }

        /// <summary> Reads packets until the last of a message; null when the client has gone. </summary>
        private static byte[] ReadMessage(Stream _Stream, out byte _Type)
        {
            MemoryStream Msg = new MemoryStream();
            byte[] bHeader = new byte[8];
            _Type = 0;
            do
            {
                if (!ReadAll(_Stream, bHeader, 8))
                    return null;
                _Type = bHeader[0];
                byte[] bBody = new byte[(bHeader[2] << 8 | bHeader[3]) - 8];
                if (!ReadAll(_Stream, bBody, bBody.Length))
                    return null;
                Msg.Write(bBody, 0, bBody.Length);
            } while ((bHeader[1] & 0x01) == 0);
            return Msg.ToArray();
        }

        private static bool ReadAll(Stream _Stream, byte[] _Buf, int _Count)
        {
            int iRead = 0, n;
            while (iRead < _Count)
            {
                if ((n = _Stream.Read(_Buf, iRead, _Count - iRead)) <= 0)
                    return false;
                iRead += n;
            }
            return true;
        }

        /// <summary> Sends a reply (type 4) in packets of at most 4096 bytes. </summary>
        private static void Send(Stream _Stream, byte[] _Data)
        {
            int iPos = 0;
            byte iPacket = 1;
            do
            {
                // Replies always use 4096-byte packets and the login reply announces no packet
                // size, whereas SQL Server uses the size agreed at login.
                int iLen = Math.Min(4088, _Data.Length - iPos);
                bool fLast = iPos + iLen == _Data.Length;
                byte[] bPacket = new byte[iLen + 8];
                bPacket[0] = 0x04;
                bPacket[1] = (byte)(fLast ? 1 : 0);
                bPacket[2] = (byte)((iLen + 8) >> 8);
                bPacket[3] = (byte)(iLen + 8);
                bPacket[6] = iPacket++;
                Array.Copy(_Data, iPos, bPacket, 8, iLen);
                _Stream.Write(bPacket, 0, bPacket.Length);
                iPos += iLen;
            } while (iPos < _Data.Length);
        }

        private static SqliteConnection OpenCatalog(string _Catalog)
        {
            string sFile = Path.Combine(sDataFolder, _Catalog + ".db");
            bool fNew = !File.Exists(sFile);
            // The dbo schema is imitated by attaching the catalog file under that name. Only
            // dbo.-qualified or plain names reach its tables.
            SqliteConnection Db = new SqliteConnection("Data Source=:memory:");
            Db.Open();
            SqliteCommand Attach = new SqliteCommand("ATTACH DATABASE @file AS dbo", Db);
            Attach.Parameters.AddWithValue("@file", sFile);
            Attach.ExecuteNonQuery();
            if (fNew)
                new SqliteCommand(sSchema, Db).ExecuteNonQuery();
            return Db;
        }

        /// <summary> Reads sp_executesql's statement and its @p parameters; returns the statement. </summary>
        private static string ReadRpc(byte[] _Msg, List<SqliteParameter> _Params)
        {
            BinaryReader Rd = new BinaryReader(new MemoryStream(_Msg));
            Rd.ReadBytes(Rd.ReadInt32() - 4);
            if (Rd.ReadUInt16() == 0xFFFF)
                Rd.ReadUInt16();
            else
                throw new NotSupportedException("only sp_executesql is served");
            Rd.ReadUInt16();
            List<object> Values = new List<object>();
            List<string> Names = new List<string>();
            while (Rd.BaseStream.Position < Rd.BaseStream.Length)
            {
                Names.Add(Encoding.Unicode.GetString(Rd.ReadBytes(Rd.ReadByte() * 2)));
                Rd.ReadByte();
                Values.Add(ReadValue(Rd));
            }
            // Values[1], sp_executesql's parameter declaration string, is skipped. SQLite gets the
            // values untyped, while SQL Server converts each to its declared type.
            for (int i = 2; i < Values.Count; i++)
                _Params.Add(new SqliteParameter(Names[i], Values[i] ?? DBNull.Value));
            return (string)Values[0];
        }

        private static object ReadValue(BinaryReader _Rd)
        {
            byte iType = _Rd.ReadByte();
            // Parameters of any other type, such as bit or decimal, throw outside Execute's
            // handler and end the connection; SQL Server accepts them.
            switch (iType)
            {
                case 0x26:  // int
                    _Rd.ReadByte();
                    int iLen = _Rd.ReadByte();
                    return iLen == 0 ? null : (object)(iLen == 8 ? _Rd.ReadInt64() : iLen == 4 ? _Rd.ReadInt32() : iLen == 2 ? _Rd.ReadInt16() : _Rd.ReadByte());
                case 0x6F:  // datetime
                    _Rd.ReadByte();
                    if (_Rd.ReadByte() == 0)
                        return null;
                    DateTime dtValue = dtBase.AddDays(_Rd.ReadInt32()).AddMilliseconds(_Rd.ReadUInt32() * 10 / 3.0);
                    // Datetime parameters reach SQLite as text, not as datetime values.
                    return dtValue.ToString(csDateFormat, CultureInfo.InvariantCulture);
                case 0xE7:  // nvarchar
                case 0xEF:  // nchar
                    ushort iMax = _Rd.ReadUInt16();
                    _Rd.ReadBytes(5);
                    if (iMax != 0xFFFF)
                    {
                        ushort iBytes = _Rd.ReadUInt16();
                        return iBytes == 0xFFFF ? null : Encoding.Unicode.GetString(_Rd.ReadBytes(iBytes));
                    }
                    if (_Rd.ReadUInt64() == ulong.MaxValue)
                        return null;
                    MemoryStream Text = new MemoryStream();
                    int iChunk;
                    while ((iChunk = _Rd.ReadInt32()) != 0)
                        Text.Write(_Rd.ReadBytes(iChunk), 0, iChunk);
                    return Encoding.Unicode.GetString(Text.ToArray());
                default:
                    throw new NotSupportedException("parameter type 0x" + iType.ToString("X2"));
            }
        }

        private static void WriteDone(BinaryWriter _Wr, byte _Token, ushort _Status, long _Count)
        {
            _Wr.Write(_Token); _Wr.Write(_Status); _Wr.Write((ushort)0); _Wr.Write(_Count);
        }

        /// <summary> The TDS type of a result column: int, datetime or nvarchar. </summary>
        private static byte ColumnType(string _Declared, object _First)
        {
            string sDecl = (_Declared ?? "").ToLowerInvariant();
            if (sDecl.Contains("int") || (sDecl == "" && (_First == null || _First is long || _First is int)))
                return 0x26;
            if (sDecl.Contains("date") || _First is DateTime)
                return 0x6F;
            return 0xE7;
        }

        private static void Execute(SqliteConnection _Db, string _Sql, List<SqliteParameter> _Params, BinaryWriter _Wr, byte _DoneToken)
        {
            try
            {
                SqliteCommand Cmd = new SqliteCommand(_Sql, _Db);
                Cmd.Parameters.AddRange(_Params.ToArray());
                using (SqliteDataReader Reader = Cmd.ExecuteReader())
                {
                    if (Reader.FieldCount == 0)
                    {
                        WriteDone(_Wr, _DoneToken, 0x0010, Reader.RecordsAffected);
                        return;
                    }
                    // Only the reader's first result set is sent; SQL Server returns one per
                    // statement.
                    List<object[]> Rows = new List<object[]>();
                    while (Reader.Read())
                    {
                        object[] Row = new object[Reader.FieldCount];
                        for (int i = 0; i < Row.Length; i++)
                            Row[i] = Reader.IsDBNull(i) ? null : Reader.GetValue(i);
                        Rows.Add(Row);
                    }
                    byte[] Types = new byte[Reader.FieldCount];
                    _Wr.Write((byte)0x81); _Wr.Write((ushort)Types.Length);
                    for (int i = 0; i < Types.Length; i++)
                    {
                        Types[i] = ColumnType(Reader.GetDataTypeName(i), Rows.Count > 0 ? Rows[0][i] : null);
                        _Wr.Write(0); _Wr.Write((ushort)0x0001); _Wr.Write(Types[i]);
                        if (Types[i] == 0xE7)
                        {
                            _Wr.Write((ushort)8000); _Wr.Write(bCollation);
                        }
                        else
                            _Wr.Write((byte)(Types[i] == 0x26 ? 4 : 8));
                        string sName = Reader.GetName(i);
                        _Wr.Write((byte)sName.Length); _Wr.Write(Encoding.Unicode.GetBytes(sName));
                    }
                    foreach (object[] Row in Rows)
                    {
                        _Wr.Write((byte)0xD1);
                        for (int i = 0; i < Row.Length; i++)
                            WriteValue(_Wr, Types[i], Row[i]);
                    }
                    WriteDone(_Wr, _DoneToken, 0x0010, Rows.Count);
                }
            }
            catch (Exception e)
            {
                byte[] bMessage = Encoding.Unicode.GetBytes(e.Message);
                _Wr.Write((byte)0xAA); _Wr.Write((ushort)(4 + 1 + 1 + 2 + bMessage.Length + 1 + 1 + 4));
                // Every failure becomes error 50000, state 1, class 16, with SQLite's message,
                // instead of SQL Server's own error number.
                _Wr.Write(50000); _Wr.Write((byte)1); _Wr.Write((byte)16);
                _Wr.Write((ushort)(bMessage.Length / 2)); _Wr.Write(bMessage);
                _Wr.Write((byte)0); _Wr.Write((byte)0); _Wr.Write(0);
                WriteDone(_Wr, _DoneToken, 0x0002, 0);
            }
        }

        private static void WriteValue(BinaryWriter _Wr, byte _Type, object _Value)
        {
            if (_Type == 0x26)
            {
                if (_Value == null)
                    _Wr.Write((byte)0);
                else
                {
                    _Wr.Write((byte)4); _Wr.Write(Convert.ToInt32(_Value, CultureInfo.InvariantCulture));
                }
            }
            else if (_Type == 0x6F)
            {
                if (_Value == null)
                {
                    _Wr.Write((byte)0);
                    return;
                }
                DateTime dtValue = _Value as DateTime? ?? DateTime.Parse(_Value.ToString(), CultureInfo.InvariantCulture);
                _Wr.Write((byte)8);
                _Wr.Write((int)(dtValue.Date - dtBase).TotalDays);
                _Wr.Write((uint)Math.Round(dtValue.TimeOfDay.TotalMilliseconds * 3 / 10));
            }
            else if (_Value == null)
                _Wr.Write((ushort)0xFFFF);
            else
            {
                string sValue = _Value is DateTime ? ((DateTime)_Value).ToString(csDateFormat, CultureInfo.InvariantCulture)
                                                   : Convert.ToString(_Value, CultureInfo.InvariantCulture);
                byte[] bValue = Encoding.Unicode.GetBytes(sValue);
                _Wr.Write((ushort)bValue.Length); _Wr.Write(bValue);
            }
        }
    }
}
