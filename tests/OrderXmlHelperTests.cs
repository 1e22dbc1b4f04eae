/*
 * Checks that OrderXmlHelper.setXMLFromString parses an order-monitor document into the interface
 * text and two parallel order lists, and a lines document into a list of raw lines. It also checks
 * that non-XML text or null sets IsXmlOK to false. Each test parses with a fresh helper and then
 * reads its public fields.
 */
using Xunit;

namespace telleVik.Tests
{
    public class OrderXmlHelperTests
    {
        [Fact]
        public void Order_document_gives_the_interface_and_both_texts_of_each_order()
        {
            OrderXmlHelper helper = new OrderXmlHelper();
            // The interface text and each order's xml and ascii text are entity-escaped, so the
            // asserts expect them unescaped: "&lt;report/&gt;" is read back as "<report/>".
            helper.setXMLFromString("<ordermonitor><interface>&lt;b&gt;2 orders&lt;/b&gt;</interface><orders>"
                + "<order id=\"7\" soid=\"1007\" filename=\"Ann Lee 1007\"><xml>&lt;report/&gt;</xml><ascii>&lt;lines/&gt;</ascii></order>"
                + "<order id=\"8\" soid=\"1008\" filename=\"Bo Chen 1008\"><xml>r8</xml><ascii>a8</ascii></order></orders></ordermonitor>");

            Assert.True(helper.IsXmlOK);
            Assert.Equal("<b>2 orders</b>", helper.interfaceContent);
            Assert.Equal(2, helper.xmlOrders.Count);
            // xmlOrders holds plain objects, so each must be cast to CustomerOrder. The id and
            // soid attributes come back as ints.
            CustomerOrder first = (CustomerOrder)helper.xmlOrders[0];
            Assert.Equal(7, first.OrderId);
            Assert.Equal(1007, first.Soid);
            Assert.Equal("Ann Lee 1007", first.FileName);
            Assert.Equal("<report/>", first.OrderText);
            // asciiOrders keeps the same order as xmlOrders, so index 1 holds order 8's ascii
            // text.
            Assert.Equal("a8", ((CustomerOrder)helper.asciiOrders[1]).OrderText);
            // An order document leaves lines empty.
            Assert.Empty(helper.lines);
        }

        [Fact]
        public void Lines_document_gives_each_line_in_order()
        {
            OrderXmlHelper helper = new OrderXmlHelper();
            helper.setXMLFromString("<lines><line>centerLabel|Order #1007</line><line>DIVIDER_LINE</line><line>item|2 Pizza|$9.00</line></lines>");
            Assert.True(helper.IsXmlOK);
            // Each line is kept whole, with its "|" fields not split, in document order.
            Assert.Equal(new object[] { "centerLabel|Order #1007", "DIVIDER_LINE", "item|2 Pizza|$9.00" }, helper.lines.ToArray());
        }

        [Fact]
        public void Text_that_is_not_xml_is_refused_with_the_parser_message()
        {
            OrderXmlHelper helper = new OrderXmlHelper();
            helper.setXMLFromString("NO_AUTH_PROVIDED");
            Assert.False(helper.IsXmlOK);
            // Only the presence of a message is checked, not its wording.
            Assert.NotEqual("", helper.theErrorMessage);

            helper = new OrderXmlHelper();
            helper.setXMLFromString(null);
            Assert.False(helper.IsXmlOK);
        }
    }
}
