// Stand-in for the Visual FoxPro OLE DB provider (System.Data.OleDb with VFPOLEDB), which is
// Windows-only. It reads the dBASE/FoxPro table file that the command's FROM names, every
// field as text, deleted records left out. A missing file throws.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace System.Data.OleDb
{
    /// <summary>
    /// OleDbConnection here keeps no state and opens nothing, and CreateCommand gives a command
    /// bound to no connection. ExecuteReader alone does the work, reading the whole table file into
    /// memory.
    /// </summary>
    public class OleDbConnection
    {
        public OleDbConnection(string connectionString)
        {
        }

        public void Open()
        {
        }

        public void Close()
        {
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand();
        }
    }

    public class OleDbCommand
    {
        public string CommandText { get; set; }

        public IDataReader ExecuteReader()
        {
            string fileName = CommandText.Substring(CommandText.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase) + 6).Trim();
            byte[] data = File.ReadAllBytes(fileName);
            Encoding encoding = Encoding.GetEncoding(1252);
            int recordCount = BitConverter.ToInt32(data, 4);
            int headerLength = BitConverter.ToInt16(data, 8);
            int recordLength = BitConverter.ToInt16(data, 10);

            DataTable table = new DataTable();
            List<int> widths = new List<int>();
            for (int pos = 32; data[pos] != 0x0D; pos += 32)
            {
                table.Columns.Add(encoding.GetString(data, pos, 11).Split('\0')[0]);
                widths.Add(data[pos + 16]);
            }

            for (int record = 0; record < recordCount; record++)
            {
                int offset = headerLength + record * recordLength;
                if (data[offset] == '*')
                {
                    continue;
                }
                offset++;
                DataRow row = table.NewRow();
                for (int field = 0; field < widths.Count; field++)
                {
                    row[field] = encoding.GetString(data, offset, widths[field]);
                    offset += widths[field];
                }
                table.Rows.Add(row);
            }
            return table.CreateDataReader();
        }
    }
}
