/*
 * Writes a small FreePOS setup of dBASE tables to disk and checks that Utilities.readFreePOSMenu,
 * reading from the static FreePosDBDirectory, turns it into menu XML. The category table names the
 * item and modifier tables, the item row names three forced-modifier files, and Make writes each
 * under the name given, so the reader follows that chain of names.
 */
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace telleVik.Tests
{
    /// <summary>A small FreePOS folder: one category with a modifier file and an item with three forced modifiers.</summary>
    public static class FreePOSFolder
    {
        public static string Make(string parent)
        {
            string folder = Path.Combine(parent, "FreePOS");
            string setup = Path.Combine(folder, "setup");
            Directory.CreateDirectory(Path.Combine(setup, "mods"));
            Directory.CreateDirectory(Path.Combine(setup, "FMOD-DTL"));
            Directory.CreateDirectory(Path.Combine(setup, "FMOD-ITM"));
            // PIZZA and PIZMOD are the names of the item table and of the modifier table under
            // mods written next.
            WriteDbf(Path.Combine(setup, "POS-CAT.DBF"), new[] { "CATEGORY", "ITEM_FILE", "MOD_FILE" }, new[] { "Pizza", "PIZZA", "PIZMOD" });
            WriteDbf(Path.Combine(setup, "PIZZA.DBF"), new[] { "ITEM", "PRICE", "CLS", "TAX1", "TAX2", "TAX3", "PRINTER1", "FMOD1_FILE", "FMOD2_FILE", "FMOD3_FILE" },
                new[] { "Margherita", "9.00", "1", "Y", "N", "N", "1", "SIZE", "CRUST", "SAUCE" });
            WriteDbf(Path.Combine(setup, "mods", "PIZMOD.DBF"), new[] { "MODIFIER", "PRICE", "CLS", "TAX1", "TAX2", "TAX3", "KITCHEN" }, new[] { "Extra cheese", "1.50", "1", "Y", "N", "N", "Y" });
            foreach (string forced in new[] { "SIZE", "CRUST", "SAUCE" })
            {
                // Each forced modifier gets a question table and a choices table of the same name:
                // SIZE gives the question "Which size?" and the choice "size choice", the names
                // the test checks.
                WriteDbf(Path.Combine(setup, "FMOD-DTL", forced + ".DBF"), new[] { "QUESTION" }, new[] { "Which " + forced.ToLower() + "?" });
                WriteDbf(Path.Combine(setup, "FMOD-ITM", forced + ".DBF"), new[] { "FORCEDMOD", "FMOD_PRICE", "CLS", "TAX1", "TAX2", "TAX3" }, new[] { forced.ToLower() + " choice", "0.50", "1", "Y", "N", "N" });
            }
            return folder;
        }

        /// <summary>Writes a dBASE table of character fields, 20 wide.</summary>
        private static void WriteDbf(string path, string[] fields, params string[][] rows)
        {
            // The header holds the record count, then a header length of 32 plus 32 per field plus
            // the terminator byte, then a record length of a delete flag plus 20 per field. Three
            // fields give 129 and 61.
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(new byte[] { 3, 126, 1, 1 });
                w.Write(rows.Length);
                w.Write((short)(33 + 32 * fields.Length));
                w.Write((short)(1 + 20 * fields.Length));
                // Pads the fixed part of the header out to 32 bytes.
                w.Write(new byte[20]);
                foreach (string field in fields)
                {
                    // Each field descriptor is 32 bytes: the name zero-padded to 11, type C,
                    // reserved bytes, width 20 and more reserved bytes. A name over 11 characters
                    // makes CopyTo throw.
                    byte[] name = new byte[11];
                    Encoding.ASCII.GetBytes(field).CopyTo(name, 0);
                    w.Write(name);
                    w.Write((byte)'C');
                    w.Write(new byte[4]);
                    w.Write((byte)20);
                    w.Write(new byte[15]);
                }
                w.Write((byte)0x0D);
                foreach (string[] row in rows)
                {
                    // A space marks the record as not deleted.
                    w.Write((byte)' ');
                    foreach (string value in row)
                    {
                        // Values are padded but not cut, so each must stay within 20 characters to
                        // keep the record length right.
                        w.Write(Encoding.ASCII.GetBytes(value.PadRight(20)));
                    }
                }
                // End-of-file marker after the last record.
                w.Write((byte)0x1A);
            }
        }
    }

    public class FreePOSMenuTests
    {
        [Fact]
        public void Menu_reads_categories_items_category_modifiers_and_all_three_forced_modifiers()
        {
            Utilities.FreePosDBDirectory = FreePOSFolder.Make(Path.Combine(Path.GetTempPath(), "telleVik-menu-" + System.Guid.NewGuid().ToString("N")));
            XmlDocument menu = new XmlDocument();
            menu.LoadXml(Utilities.readFreePOSMenu());

            XmlElement item = (XmlElement)menu.SelectSingleNode("/menu/category[@name='Pizza']/item[@name='Margherita']");
            Assert.Equal("9.00", item.SelectSingleNode("price").InnerText);
            Assert.Equal("1.50", menu.SelectSingleNode("/menu/category/modifier[@name='Extra cheese']/price").InnerText);
            XmlNodeList forced = item.SelectNodes("modifier");
            // The forced modifiers come out in FMOD1 to FMOD3 order, each named by its question.
            Assert.Equal(new[] { "Which size?", "Which crust?", "Which sauce?" }, new[] { ((XmlElement)forced[0]).GetAttribute("name"), ((XmlElement)forced[1]).GetAttribute("name"), ((XmlElement)forced[2]).GetAttribute("name") });
            Assert.Equal("crust choice", ((XmlElement)forced[1].SelectSingleNode("choice")).GetAttribute("name"));
        }
    }
}
