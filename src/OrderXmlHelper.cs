using System;
using System.Collections;
using System.Xml;

namespace telleVik
{
    /// <summary>
    /// Reads the server's ordermonitor documents and the lines documents of text receipts.
    /// </summary>
    class OrderXmlHelper
    {
        public bool IsXmlOK = false;
        public string theErrorMessage = "";
        public string interfaceContent = "";
        public ArrayList xmlOrders = new ArrayList();
        public ArrayList asciiOrders = new ArrayList();
        public ArrayList lines = new ArrayList();

        public void setXMLFromString(string xmlStr)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xmlStr);
            }
            catch (Exception e)
            {
                IsXmlOK = false;
                theErrorMessage = e.Message;
                return;
            }
            IsXmlOK = true;

            XmlNode interfaceNode = doc.SelectSingleNode("/ordermonitor/interface");
            if (interfaceNode != null)
            {
                interfaceContent = interfaceNode.InnerText;
            }

            foreach (XmlElement orderNode in doc.SelectNodes("/ordermonitor/orders/order"))
            {
                xmlOrders.Add(getCustomerOrder(orderNode, "xml"));
                asciiOrders.Add(getCustomerOrder(orderNode, "ascii"));
            }

            foreach (XmlNode lineNode in doc.SelectNodes("//lines/line"))
            {
                lines.Add(lineNode.InnerText);
            }
        }

        private static CustomerOrder getCustomerOrder(XmlElement orderNode, string textElement)
        {
            CustomerOrder cOrder = new CustomerOrder();
            int id = 0, soid = 0;
            int.TryParse(orderNode.GetAttribute("id"), out id);
            int.TryParse(orderNode.GetAttribute("soid"), out soid);
            cOrder.OrderId = id;
            cOrder.Soid = soid;
            cOrder.FileName = orderNode.GetAttribute("filename");
            XmlNode textNode = orderNode.SelectSingleNode(textElement);
            cOrder.OrderText = textNode != null ? textNode.InnerText : "";
            return cOrder;
        }
    }
}
