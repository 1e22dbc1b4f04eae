/*
 * Prints text, either plain lines or an order line list parsed from XML, on a PrintDocument using
 * a font taken from settings. PrintString turns its input into the shared lines list, attaches
 * pd_PrintPage to printDocument and, when asked, starts printing. The document then calls
 * pd_PrintPage once per page; each call draws the lines that fit from the top down and, when one
 * does not fit, stores it and every later line back into lines and sets HasMorePages so the next
 * call continues from there. PrintString returns 0 when no exception occurred and 1 otherwise.
 */
using System;



using System.Drawing;

using System.Drawing.Printing;

using System.IO;

using System.Windows.Forms;

using System.Collections;



namespace telleVik {
    class PrintHelper{

        /// <summary>
        /// Used both to measure and to draw every line, so line heights and wrapping follow its
        /// size.
        /// </summary>
        public Font printFont;

        

        ///The string to be printed(used in the PrintPage event).

        StringReader stringToPrint; 



        /// <summary>
        /// With doPrint false the handler is still attached, so a caller can print or preview
        /// through this document itself.
        /// </summary>
        public PrintDocument printDocument;




        /// <summary>
        /// Consumed by pd_PrintPage; each page that overflows replaces it with the lines still to
        /// print.
        /// </summary>
        private ArrayList lines = new ArrayList();

        /// <summary>
        /// When true, pd_PrintPage splits each line on '|' into kind, text and optional price.
        /// </summary>
        private bool isXmlLineFormat = false;



        public PrintHelper(){

            string fontName = "Lucida Console";

            int fontSize = Properties.Settings.Default.SelectedFontSize;

            // Sizes 7 to 20 are kept; anything else, such as an unset 0 or a 6, becomes 10.
            if (fontSize <= 6 || fontSize > 20)

                fontSize = 10;

            if (Properties.Settings.Default.SelectedFont != "")

                fontName = Properties.Settings.Default.SelectedFont;

            printFont = new Font(fontName, fontSize);

            printDocument = new PrintDocument();

            

        }

        ///<summary>

        ///Prints a string placed into a StringReader form via doc.PrintPage event.

        ///</summary>

        public int PrintString(string printStr, bool doPrint){

            try{

                // A second printer prints through this same document: one handler, this string's lines.
                printDocument.PrintPage -= new PrintPageEventHandler(this.pd_PrintPage);
                // A fresh list so lines from an earlier call, or leftovers from its pagination,
                // are not printed again.
                lines = new ArrayList();

                if (printStr.Contains("<lines>")) {

                    OrderXmlHelper helper = new OrderXmlHelper();

                    helper.setXMLFromString(printStr);

                    // On a parse error or an empty list the message is shown and nothing is
                    // attached or printed, yet the method still returns 0 because no exception was
                    // thrown.
                    if (helper.IsXmlOK && helper.lines.Count > 0) {

                        isXmlLineFormat = true;

                        lines = helper.lines;

                        printDocument.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);

                        if (doPrint) {

                            printDocument.Print();

                        }

                    }else {

                        MessageBox.Show(helper.theErrorMessage);

                    }



                }else {

                    string line = null;

                    stringToPrint = new StringReader(printStr);

                    try {

                        // ReadLine splits on \n, \r or \r\n, so "a\r\nb" gives the two lines a and
                        // b.
                        while ((line = stringToPrint.ReadLine()) != null) {

                            lines.Add(line);

                        }



                        printDocument.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);

                        if (doPrint){

                            printDocument.Print();

                        }

                    }

                    finally {

                        // Closes the reader even when Print throws; that exception then reaches
                        // the outer catch.
                        stringToPrint.Close();

                    }

                }



            }

            catch {

                // Any exception lands here, including a null printStr failing at Contains and
                // exceptions raised through Print.
                return 1;   //error

            }

            

            return 0;   //ok

        }

        private void pd_PrintPage(object sender, PrintPageEventArgs ev){

                             

                // Once set, every remaining line is only collected for the next page, not measured
                // or drawn.
                bool paginate = false;

                ArrayList secondPageLines = null;             

                // Drawing starts at 0,0 of the page graphics rather than at MarginBounds.Left and
                // Top, while MarginBounds.Height still caps how far down lines go.
                float yPos = 0, leftMarginPos = 0;

                

                string samplePrice = "$000.00";

                float rightBorder = ev.MarginBounds.Width;

                if (Properties.Settings.Default.PaperWidth > 0) {

                    // A positive PaperWidth setting replaces the margin width; for example 3 gives
                    // a right border of 216.
                    rightBorder = Properties.Settings.Default.PaperWidth * 72;

                    

                }

                SizeF samplePriceSize = ev.Graphics.MeasureString(samplePrice, printFont);

                // Left edge of the price column, as wide as the sample price in printFont; e.g. a
                // border of 216 and a sample width of 50 leave priced text 166 wide.
                float secondLineLeft = rightBorder - samplePriceSize.Width;



                if (lines.Count > 0) {

                    SizeF sizeOfNextString;

                    SizeF secondSize = new SizeF(secondLineLeft, 500);

                    SizeF firstSize = new SizeF(rightBorder, 500);



                    foreach (string line in lines) {

                        if (paginate == false) {



                            // Each line is "kind|text" (2 parts), "kind|text|price" (3 parts), or
                            // a single token such as DIVIDER_LINE. parts[0] picks the style. A line
                            // of plain text is printed whole, as a "text" line.
                            string[] parts = isXmlLineFormat ? line.Split('|') : new string[] { "text", line };

                            // The measuring width matches the drawing width below: two parts use
                            // the full border, three parts stop at the price column, and modifiers
                            // lose a further 20 for their indent. Any other count measures
                            // parts[0] at full width, which covers DIVIDER_LINE.
                            if (parts.Length == 2) {

                                sizeOfNextString = ev.Graphics.MeasureString(parts[1], printFont, firstSize);

                            }else if(parts.Length == 3) {
                                if (parts[0].Equals("modifier")) {
                                    sizeOfNextString = ev.Graphics.MeasureString(parts[1],printFont,new SizeF(secondLineLeft  - 20, 500));
                                }else {
                                    sizeOfNextString = ev.Graphics.MeasureString(parts[1], printFont, secondSize);
                                }
                                
                            }else {

                                sizeOfNextString = ev.Graphics.MeasureString(parts[0], printFont, firstSize);

                            }
                            //(total height so far) + (height of this line) <= printer page height
                            if (sizeOfNextString.Height+yPos <= ev.MarginBounds.Height) {
                                

                                // The divider is drawn 2 units below the current position and
                                // advances a fixed 7 instead of the measured text height.
                                if(parts[0] == "DIVIDER_LINE"){
                                    ev.Graphics.DrawLine(Pens.Black, new Point((int)leftMarginPos, (int)yPos+2), new Point((int)rightBorder, (int)yPos+2));
                                    sizeOfNextString.Height = 7;
                                }else {
                                    if (parts[0].Equals("rightLabel")) {
                                        // Right and centre labels align within the full width,
                                        // even on a three-part line that also prints a price.
                                        RectangleF rightLabelRect = new RectangleF(leftMarginPos, yPos, rightBorder, secondSize.Height);
                                        StringFormat f = new StringFormat(StringFormat.GenericTypographic);
                                        f.Alignment = StringAlignment.Far;
                                        ev.Graphics.DrawString(parts[1], printFont, Brushes.Black, rightLabelRect, f);
                                    }else if (parts[0].Equals("centerLabel")) {
                                        RectangleF centerLabelRect = new RectangleF(leftMarginPos, yPos, rightBorder, secondSize.Height);
                                        StringFormat f = new StringFormat(StringFormat.GenericTypographic);
                                        f.Alignment = StringAlignment.Center;
                                        ev.Graphics.DrawString(parts[1], printFont, Brushes.Black, centerLabelRect, f);



                                    }else if(parts[0].Equals("modifier")){


                                        
                                        // Modifiers are indented 20 units and kept clear of the
                                        // price column.
                                        RectangleF sizeOfModifier = new RectangleF(leftMarginPos+20, yPos, (parts.Length == 1 ? rightBorder - 20 : secondLineLeft - 20), secondSize.Height);
                                        ev.Graphics.DrawString(parts[1], printFont, Brushes.Black, sizeOfModifier);


                                    }else {
                                        RectangleF sizeOfNextRectangle = new RectangleF(leftMarginPos, yPos, (parts.Length == 2 ? rightBorder : secondLineLeft), secondSize.Height);
                                        ev.Graphics.DrawString(parts[1], printFont, Brushes.Black, sizeOfNextRectangle);
                                    }
                                    

                                    if (parts.Length == 3) {


                                        // The price sits on the last wrapped line of the text: its
                                        // top is yPos plus the text height minus one price line,
                                        // e.g. 100 + 30 - 15 = 115.
                                        RectangleF costRect = new RectangleF(rightBorder - samplePriceSize.Width, yPos + sizeOfNextString.Height - samplePriceSize.Height, samplePriceSize.Width, samplePriceSize.Height);
                                        StringFormat far = new StringFormat(StringFormat.GenericTypographic);
                                        far.Alignment = StringAlignment.Far;
                                        ev.Graphics.DrawString(parts[2], printFont, Brushes.Black, costRect, far);
                                    }

                                    

                                

                                }

                                yPos += sizeOfNextString.Height;

                                

                            }else {

                                // The first line that does not fit starts the carry-over list; it
                                // is not drawn on this page.
                                secondPageLines = new ArrayList();

                                secondPageLines.Add(line);

                                paginate = true;

                            }



                            

                            

                        }else {

                            secondPageLines.Add(line);

                        }

                    }

                        

                }

                

                if (paginate) {

                    // The next PrintPage call reads these leftovers as its lines, and HasMorePages
                    // set to true is what makes the document call it again.
                    lines = secondPageLines;

                    ev.HasMorePages = true;

                }else {

                    ev.HasMorePages = false;

                }




        }

    }

}
