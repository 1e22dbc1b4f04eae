/*
 * Drives PrintHelper onto 300-pixel-wide bitmaps instead of a printer. Print queues a receipt with
 * PrintString, then calls PrintDocument's protected OnPrintPage once per page until HasMorePages
 * is false. RightmostInk then finds the farthest-right dark column on a page. The constructor
 * writes a 3-inch paper width and a font size of 10 into the shared default settings, and Dispose
 * reloads the stored settings so these writes do not carry into other tests.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using Xunit;

namespace telleVik.Tests
{
    public class PrintHelperTests : IDisposable
    {
        /// <summary>
        /// Settings.Default is a single shared instance, so every write here changes what
        /// PrintHelper reads.
        /// </summary>
        private Properties.Settings settings = Properties.Settings.Default;

        public PrintHelperTests()
        {
            settings.PaperWidth = 3;
            settings.SelectedFontSize = 10;
            settings.SelectedFont = "";
        }

        public void Dispose()
        {
            // Reload rereads the persisted values, dropping the unsaved changes made by the
            // constructor and by the tests.
            settings.Reload();
        }

        /// <summary>Prints the receipt onto bitmaps of the given page height; returns the pages.</summary>
        private static Bitmap[] Print(string receipt, int pageHeight, int printers = 1)
        {
            PrintHelper helper = new PrintHelper();
            // Each call must return 0. Calling it more than once stands for more printers, and the
            // tests expect the page count to stay the same when they do.
            for (int i = 0; i < printers; i++)
            {
                Assert.Equal(0, helper.PrintString(receipt, false));
            }
            // OnPrintPage raises the PrintPage handlers as a real print job would, so each call
            // renders exactly one page onto the bitmap.
            MethodInfo onPrintPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
            System.Collections.Generic.List<Bitmap> pages = new System.Collections.Generic.List<Bitmap>();
            PrintPageEventArgs page;
            do
            {
                Bitmap bitmap = new Bitmap(300, pageHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.Clear(Color.White);
                Rectangle bounds = new Rectangle(0, 0, 300, pageHeight);
                page = new PrintPageEventArgs(graphics, bounds, bounds, new PageSettings());
                onPrintPage.Invoke(helper.printDocument, new object[] { page });
                pages.Add(bitmap);
            } while (page.HasMorePages && pages.Count < 20);
            return pages.ToArray();
        }

        /// <summary>
        /// Scans columns from right to left, each from top to bottom, and returns the first x whose
        /// pixel brightness is below 0.5. A blank page gives -1.
        /// </summary>
        private static int RightmostInk(Bitmap bitmap)
        {
            for (int x = bitmap.Width - 1; x >= 0; x--)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5)
                    {
                        return x;
                    }
                }
            }
            return -1;
        }

        [Fact]
        public void Prices_stand_right_aligned_at_the_paper_width()
        {
            int priced = RightmostInk(Print("<lines><line>item|1 Soup|$4.00</line></lines>", 200)[0]);
            // 3 inches times 72 is 216, so the price must end between 204 and 216.
            Assert.InRange(priced, 3 * 72 - 12, 3 * 72);
            // Without a price field, nothing should reach beyond x = 100.
            Assert.True(RightmostInk(Print("<lines><line>item|1 Soup</line></lines>", 200)[0]) < 100);
        }

        [Fact]
        public void Plain_text_is_printed_line_by_line()
        {
            string receipt = "1 Soup | no bread\r\n  Extra cheese\r\n1 Tea\r\n1 Cake";
            Bitmap[] pages = Print(receipt, 40);
            Assert.NotEqual(-1, RightmostInk(pages[0]));
            Assert.Equal(pages.Length, Print(receipt, 40, 2).Length);
        }

        [Fact]
        public void A_receipt_longer_than_a_page_goes_on_to_the_next_page()
        {
            string receipt = "<lines>";
            // Thirty priced lines on 100-pixel pages must fill at least three pages.
            for (int i = 0; i < 30; i++)
            {
                receipt += "<line>item|Line " + i + "|$1.00</line>";
            }
            Bitmap[] pages = Print(receipt + "</lines>", 100);
            Assert.InRange(pages.Length, 3, 19);
            Assert.NotEqual(-1, RightmostInk(pages[pages.Length - 1]));
            /* the second printer prints the same pages again */
            Assert.Equal(pages.Length, Print(receipt + "</lines>", 100, 2).Length);
        }

        [Fact]
        public void Font_size_outside_7_to_20_falls_back_to_10()
        {
            // These are boundary values: 7 and 20 are kept, while 6 and 21 fall back to 10.
            settings.SelectedFontSize = 6;
            Assert.Equal(10, new PrintHelper().printFont.Size);
            settings.SelectedFontSize = 7;
            Assert.Equal(7, new PrintHelper().printFont.Size);
            settings.SelectedFontSize = 20;
            Assert.Equal(20, new PrintHelper().printFont.Size);
            settings.SelectedFontSize = 21;
            Assert.Equal(10, new PrintHelper().printFont.Size);
        }
    }
}
