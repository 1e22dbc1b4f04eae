// Stand-in for the online-ordering server that the Order Monitor talks to, which cannot be had
// here. Usage: OrderServer.exe DATAFILE PORT. It serves http://127.0.0.1:PORT/ from the accounts,
// locations and orders in DATAFILE, read again on every request, and keeps in memory each
// client's chosen locations, the orders delivered and acknowledged, and the uploaded menus.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Web;
using System.Xml;

namespace OrderServer
{
    /// <summary>
    /// A single-threaded HttpListener loop passes each request to handle and writes the returned
    /// string back as UTF-8 HTML, turning a FileNotFoundException into 404 and other exceptions
    /// into 500. GETs answer only form=importfreepos, whose lt parameter is base64 of
    /// {user}{password}. Other requests must go to /ordermonitor/; their body is parsed as form
    /// fields and passed to answerForm, which needs a matching account for every form but login.
    /// Orderlist and freepos list orders for a client guid only after select_locations has stored
    /// its location ids, and until then return the location picker. An order stops counting as new
    /// once updatestatus sends status 1 for its id, or right after its first freepos listing.
    /// </summary>
    class OrderServer
    {
        private string dataFile;
        private Dictionary<string, List<string>> chosenLocations = new Dictionary<string, List<string>>();
        private HashSet<string> deliveredOrders = new HashSet<string>();
        private HashSet<string> acknowledgedOrders = new HashSet<string>();
        private Dictionary<string, string> uploadedMenus = new Dictionary<string, string>();

        static void Main(string[] args)
        {
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            OrderServer server = new OrderServer();
            server.dataFile = args[0];
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
            listener.Start();
            Console.WriteLine("Order server listening on http://127.0.0.1:" + args[1] + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string answer;
                try
                {
                    answer = server.handle(context.Request);
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = e is FileNotFoundException ? 404 : 500;
                    answer = e.Message;
                    Console.WriteLine("error: " + e.Message);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string handle(HttpListenerRequest request)
        {
            XmlDocument data = new XmlDocument();
            data.Load(dataFile);

            if (request.HttpMethod == "GET")
            {
                if (request.QueryString["form"] != "importfreepos")
                {
                    throw new FileNotFoundException("not found: " + request.RawUrl);
                }
                string login = Encoding.ASCII.GetString(Convert.FromBase64String(request.QueryString["lt"]));
                string[] parts = login.Trim('{', '}').Split(new string[] { "}{" }, StringSplitOptions.None);
                XmlElement importAccount = findAccount(data, parts[0], parts.Length > 1 ? parts[1] : "");
                Console.WriteLine("GET importfreepos " + (importAccount == null ? "NO_AUTH_PROVIDED" : parts[0]));
                return importAccount == null ? "NO_AUTH_PROVIDED" : importPage(parts[0]);
            }

            if (request.Url.AbsolutePath != "/ordermonitor/")
            {
                throw new FileNotFoundException("not found: " + request.RawUrl);
            }
            string body = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
            NameValueCollection f = HttpUtility.ParseQueryString(body);
            string form = f["form"], username = f["username"], guid = f["clientguid"] ?? "";
            XmlElement account = findAccount(data, username, f["password"]);
            string summary;
            string answer = answerForm(data, form, f, account, username, guid, out summary);
            Console.WriteLine(form + " " + username + " " + summary);
            return answer;
        }

        private string answerForm(XmlDocument data, string form, NameValueCollection f, XmlElement account, string username, string guid, out string summary)
        {
            if (form == "login")
            {
                summary = account != null ? "LOGIN_SUCCESS" : "LOGIN_FAILED";
                return summary;
            }
            if (account == null)
            {
                summary = "NO_AUTH_PROVIDED";
                return summary;
            }
            switch (form)
            {
                case "orderlist":
                case "freepos":
                    if (!chosenLocations.ContainsKey(guid))
                    {
                        summary = "select locations";
                        return selectLocationsPage(account);
                    }
                    List<XmlElement> newOrders = new List<XmlElement>();
                    foreach (XmlElement order in ordersOf(account, chosenLocations[guid]))
                    {
                        if (!deliveredOrders.Contains(order.GetAttribute("id")))
                        {
                            newOrders.Add(order);
                        }
                        /* the FreePOS client writes each order to a file and sends no status for it */
                        if (form == "freepos")
                        {
                            deliveredOrders.Add(order.GetAttribute("id"));
                        }
                    }
                    summary = "orders " + string.Join(",", newOrders.ConvertAll(o => o.GetAttribute("id")).ToArray());
                    return orderMonitorDocument(interfacePage(ordersOf(account, chosenLocations[guid])), newOrders, form == "freepos");
                case "updatestatus":
                    if (f["oid"] != null && f["status"] == "1")
                    {
                        deliveredOrders.Add(f["oid"]);
                    }
                    summary = f["event"] + (f["oid"] != null ? " oid=" + f["oid"] + " status=" + f["status"] : "");
                    return "OK";
                case "getorderxml":
                    foreach (XmlElement order in ordersOf(account, null))
                    {
                        if (order.GetAttribute("soid") == f["oid"])
                        {
                            summary = "order " + f["oid"];
                            return orderMonitorDocument("", new List<XmlElement> { order }, false);
                        }
                    }
                    summary = "ORDER_NOT_FOUND";
                    return summary;
                case "select_locations":
                    if (f["submitform"] != "true")
                    {
                        summary = "select locations";
                        return selectLocationsPage(account);
                    }
                    List<string> ids = new List<string>((f["locations"] ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    chosenLocations[guid] = ids;
                    summary = "locations " + string.Join(",", ids.ToArray());
                    return chosenLocationsPage(account, ids);
                case "acknowledgeorder":
                    acknowledgedOrders.Add(f["soid"]);
                    summary = "acknowledged " + f["soid"];
                    return "Order #" + f["soid"] + " acknowledged.";
                case "postfreeposmenu":
                    uploadedMenus[username] = f["menu"];
                    summary = "REQUEST_RECEIVED";
                    return summary;
            }
            summary = "unknown form";
            return "UNKNOWN_FORM";
        }

        private static XmlElement findAccount(XmlDocument data, string username, string password)
        {
            foreach (XmlElement account in data.SelectNodes("/orderserver/account"))
            {
                if (account.GetAttribute("username") == username && account.GetAttribute("password") == password)
                {
                    return account;
                }
            }
            return null;
        }

        private static List<XmlElement> ordersOf(XmlElement account, List<string> locationIds)
        {
            List<XmlElement> orders = new List<XmlElement>();
            foreach (XmlElement location in account.SelectNodes("location"))
            {
                if (locationIds == null || locationIds.Contains(location.GetAttribute("id")))
                {
                    foreach (XmlElement order in location.SelectNodes("order"))
                    {
                        orders.Add(order);
                    }
                }
            }
            return orders;
        }

        private static decimal price(XmlElement element)
        {
            return decimal.Parse(element.GetAttribute("price"), CultureInfo.InvariantCulture);
        }

        private static string money(decimal amount)
        {
            return "$" + amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static decimal orderTotal(XmlElement order)
        {
            decimal total = 0;
            foreach (XmlElement item in order.SelectNodes("item"))
            {
                decimal each = price(item);
                foreach (XmlElement modifier in item.SelectNodes("modifier"))
                {
                    each += price(modifier);
                }
                total += each * int.Parse(item.GetAttribute("quantity"));
            }
            return total;
        }

        private string orderMonitorDocument(string interfaceHtml, List<XmlElement> orders, bool freePOS)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("ordermonitor");
            doc.AppendChild(root);
            root.AppendChild(doc.CreateElement("interface")).InnerText = interfaceHtml;
            XmlElement ordersNode = (XmlElement)root.AppendChild(doc.CreateElement("orders"));
            foreach (XmlElement order in orders)
            {
                XmlElement orderNode = (XmlElement)ordersNode.AppendChild(doc.CreateElement("order"));
                orderNode.SetAttribute("id", order.GetAttribute("id"));
                orderNode.SetAttribute("soid", order.GetAttribute("soid"));
                orderNode.SetAttribute("filename", order.GetAttribute("customer") + " " + order.GetAttribute("soid"));
                orderNode.AppendChild(doc.CreateElement("xml")).InnerText = freePOS ? plainText(order) : report(order);
                orderNode.AppendChild(doc.CreateElement("ascii")).InnerText = freePOS ? plainText(order) : receiptLines(order);
            }
            return doc.OuterXml;
        }

        private static string report(XmlElement order)
        {
            StringBuilder r = new StringBuilder("<report>");
            r.Append("<text align=\"center\" bold=\"true\">Order #" + order.GetAttribute("soid") + "</text>");
            r.Append("<text>" + SecurityElement.Escape(order.GetAttribute("customer")) + "</text><rule/>");
            foreach (XmlElement item in order.SelectNodes("item"))
            {
                r.Append("<text>" + item.GetAttribute("quantity") + " x " + SecurityElement.Escape(item.GetAttribute("name")) + "  " + money(price(item)) + "</text>");
                foreach (XmlElement modifier in item.SelectNodes("modifier"))
                {
                    r.Append("<text>    " + SecurityElement.Escape(modifier.GetAttribute("name")) + "  " + money(price(modifier)) + "</text>");
                }
            }
            r.Append("<rule/><text align=\"right\" bold=\"true\">Total " + money(orderTotal(order)) + "</text>");
            r.Append("<text align=\"center\">Sent by {author}</text></report>");
            return r.ToString();
        }

        private static string receiptLines(XmlElement order)
        {
            StringBuilder r = new StringBuilder("<lines>");
            r.Append("<line>centerLabel|Order #" + order.GetAttribute("soid") + "</line>");
            r.Append("<line>text|" + SecurityElement.Escape(order.GetAttribute("customer")) + "</line><line>DIVIDER_LINE</line>");
            foreach (XmlElement item in order.SelectNodes("item"))
            {
                r.Append("<line>item|" + item.GetAttribute("quantity") + " " + SecurityElement.Escape(item.GetAttribute("name")) + "|" + money(price(item)) + "</line>");
                foreach (XmlElement modifier in item.SelectNodes("modifier"))
                {
                    r.Append("<line>modifier|" + SecurityElement.Escape(modifier.GetAttribute("name")) + "|" + money(price(modifier)) + "</line>");
                }
            }
            r.Append("<line>DIVIDER_LINE</line><line>rightLabel|Total: " + money(orderTotal(order)) + "</line></lines>");
            return r.ToString();
        }

        private static string plainText(XmlElement order)
        {
            StringBuilder r = new StringBuilder();
            foreach (XmlElement item in order.SelectNodes("item"))
            {
                r.Append(item.GetAttribute("quantity") + " " + item.GetAttribute("name") + " " + money(price(item)) + "\r\n");
                foreach (XmlElement modifier in item.SelectNodes("modifier"))
                {
                    r.Append("    " + modifier.GetAttribute("name") + " " + money(price(modifier)) + "\r\n");
                }
            }
            return r.ToString();
        }

        private string interfacePage(List<XmlElement> orders)
        {
            StringBuilder page = new StringBuilder("<html><body><table><tr><th>Order</th><th>Customer</th><th>Total</th><th>Status</th><th></th></tr>");
            foreach (XmlElement order in orders)
            {
                string soid = order.GetAttribute("soid");
                string status = (deliveredOrders.Contains(order.GetAttribute("id")) ? "printed" : "new") + (acknowledgedOrders.Contains(soid) ? ", acknowledged" : "");
                page.Append("<tr><td>#" + soid + "</td><td>" + HttpUtility.HtmlEncode(order.GetAttribute("customer")) + "</td><td>" + money(orderTotal(order)) + "</td><td>" + status + "</td>");
                page.Append("<td><button onclick=\"window.external.acknowledgeOrder(" + soid + ")\">Acknowledge</button></td></tr>");
            }
            return page.Append("</table></body></html>").ToString();
        }

        private static string selectLocationsPage(XmlElement account)
        {
            StringBuilder page = new StringBuilder("<html><body><!--SELECT_LOCATIONS--><h3>Choose your locations</h3><form>");
            foreach (XmlElement location in account.SelectNodes("location"))
            {
                page.Append("<label><input type=\"checkbox\" name=\"location\" value=\"" + location.GetAttribute("id") + "\"> " + HttpUtility.HtmlEncode(location.GetAttribute("name")) + "</label><br>");
            }
            page.Append("<button type=\"button\" onclick=\"var ids=[];var boxes=document.getElementsByName('location');for(var i=0;i<boxes.length;i++){if(boxes[i].checked){ids.push(boxes[i].value);}}window.external.updateSelectedLocations(ids);\">Save</button>");
            page.Append("<button type=\"button\" onclick=\"window.external.cancelLocations();\">Cancel</button>");
            return page.Append("</form></body></html>").ToString();
        }

        private static string chosenLocationsPage(XmlElement account, List<string> ids)
        {
            StringBuilder page = new StringBuilder("<html><body><h3>Your orders now come from:</h3><ul>");
            foreach (XmlElement location in account.SelectNodes("location"))
            {
                if (ids.Contains(location.GetAttribute("id")))
                {
                    page.Append("<li>" + HttpUtility.HtmlEncode(location.GetAttribute("name")) + "</li>");
                }
            }
            return page.Append("</ul><button onclick=\"window.external.cancelLocations();\">Continue</button></body></html>").ToString();
        }

        private string importPage(string username)
        {
            StringBuilder page = new StringBuilder("<html><body><h3>FreePOS menu import</h3>");
            if (!uploadedMenus.ContainsKey(username))
            {
                return page.Append("<p>No menu has been uploaded.</p></body></html>").ToString();
            }
            XmlDocument menu = new XmlDocument();
            menu.LoadXml(uploadedMenus[username]);
            foreach (XmlElement category in menu.SelectNodes("/menu/category"))
            {
                page.Append("<h4>" + HttpUtility.HtmlEncode(category.GetAttribute("name")) + "</h4><ul>");
                foreach (XmlElement item in category.SelectNodes("item"))
                {
                    page.Append("<li>" + HttpUtility.HtmlEncode(item.GetAttribute("name")) + " " + HttpUtility.HtmlEncode(item.SelectSingleNode("price").InnerText) + "</li>");
                }
                page.Append("</ul>");
            }
            return page.Append("</body></html>").ToString();
        }
    }
}
