// Stand-in for the daReport library's DaPrintDocument, which no registry serves. It draws the
// report document of the order server: <report><text align="center" bold="true">..</text><rule/></report>,
// one text or rule under the other, with {name} replaced by the parameters, page after page.
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml;

namespace daReport
{
    /// <summary>
    /// OnBeginPrint rewinds nextItem so each print run starts at the first report element.
    /// OnPrintPage then draws from nextItem downward until an item would cross the bottom margin,
    /// and asks for another page. An item taller than an empty page is still drawn, so paging
    /// always moves on.
    /// </summary>
    public class DaPrintDocument : PrintDocument
    {
        private XmlDocument report = new XmlDocument();
        private Hashtable parameters = new Hashtable();
        private int nextItem = 0;

        public void setXMLFromString(string xmlStr)
        {
            report.LoadXml(xmlStr);
        }

        public void SetParameters(Hashtable parameterTable)
        {
            parameters = parameterTable;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            nextItem = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            XmlNodeList items = report.SelectNodes("/report/*");
            RectangleF area = e.MarginBounds;
            if (!PrintController.IsPreview)
            {
                /* on paper in points, the unit that Mono's printer graphics draw text in whatever the page unit */
                e.Graphics.PageUnit = GraphicsUnit.Point;
                area = new RectangleF(area.X * 0.72f, area.Y * 0.72f, area.Width * 0.72f, area.Height * 0.72f);
            }
            float yPos = area.Top;
            for (; nextItem < items.Count; nextItem++)
            {
                XmlElement item = (XmlElement)items[nextItem];
                if (item.Name == "rule")
                {
                    e.Graphics.DrawLine(Pens.Black, area.Left, yPos + 2, area.Right, yPos + 2);
                    yPos += 5;
                    continue;
                }
                string text = item.InnerText;
                foreach (DictionaryEntry parameter in parameters)
                {
                    text = text.Replace("{" + parameter.Key + "}", parameter.Value.ToString());
                }
                using (Font font = new Font(FontFamily.GenericSansSerif, 10, item.GetAttribute("bold") == "true" ? FontStyle.Bold : FontStyle.Regular))
                {
                    SizeF size = e.Graphics.MeasureString(text, font, (int)area.Width);
                    if (yPos + size.Height > area.Bottom && yPos > area.Top)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                    StringFormat format = new StringFormat();
                    string align = item.GetAttribute("align");
                    format.Alignment = align == "center" ? StringAlignment.Center : align == "right" ? StringAlignment.Far : StringAlignment.Near;
                    e.Graphics.DrawString(text, font, Brushes.Black, new RectangleF(area.Left, yPos, area.Width, area.Height), format);
                    yPos += size.Height;
                }
            }
            e.HasMorePages = false;
        }
    }
}
