/*
 * Holds shared static helpers for several jobs: exporting a menu stored in FoxPro DBF tables under
 * a fixed POS directory as one XML string, simple HTTP GET and POST calls, file logging, Base64
 * conversion and saving or clearing login settings. readFreePOSMenu drives the export. It reads
 * the category table, then for each category reads its item table and optional modifier table,
 * while getMenuItemXMLString reads each item's forced-modifier tables in turn. Every table is
 * opened through readDBFFIle. The XML builders return fragments that their callers concatenate, so
 * element nesting depends on call order. HTTP failures end up either in the log file or in
 * Main.lastHttpError.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Xml.XPath;
namespace telleVik
{
    class Utilities
    {
        //this seems dumb but there is no other reliable way to figure out where the POS is installed
        public static string FreePosDBDirectory = @"c:\FREEPOS\";
        /// <summary>
        /// Name of the category table, looked up inside the setup subfolder of the POS directory.
        /// </summary>
        public static string FreePosCategoryFile = "POS-CAT.DBF";
        public static bool hasDoneAlert = false;
       
        /// <summary>
        /// Read the specified DBF file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static System.Data.DataTable readDBFFIle(string filename)
        {
            System.Data.OleDb.OleDbConnection theConnection = null;
            try
            {
                // The file path serves both as the data source and as the table name in the query,
                // read through the Visual FoxPro OLE DB provider.
                theConnection =
                    new System.Data.OleDb.OleDbConnection("Provider=VFPOLEDB.1;Data Source=" + filename + ";Mode=ReadWrite;");
                theConnection.Open();
                System.Data.OleDb.OleDbCommand theCommand = theConnection.CreateCommand();
                theCommand.CommandText = "SELECT * FROM " + filename;
                System.Data.DataTable theDataTable = new System.Data.DataTable();
                // Load copies all rows into the DataTable before the finally block closes the
                // connection, so the returned table stays usable.
                theDataTable.Load(theCommand.ExecuteReader());
                return theDataTable;


            }
            catch (Exception ex)
            {
                // Only a missing-provider error reaches the user, with an offer to open the
                // download page in the default browser. Any other failure is swallowed and the
                // method returns null, which each caller in these utilities checks before using
                // the table.
                if (ex.Message.Contains("provider is not registered"))
                {
                    //ask user if they would like to download provider
                    DialogResult d = MessageBox.Show("You don't seem to have the Visual FoxPro Provider installed. Would you like to download and install that now? It is required to use the menu import tool.", "Confirm", MessageBoxButtons.YesNo);
                    if (d == DialogResult.Yes)
                    {
                        Process.Start("http://www.microsoft.com/downloads/details.aspx?FamilyId=E1A87D8F-2D58-491F-A0FA-95A3289C5FD4&displaylang=en");
                    }
                }
                
            }
            finally
            {
                if (theConnection != null) theConnection.Close();
            }
            return null;
        }

        /// <summary>
        /// Generates a menu item XML string for the specified data table
        /// Reads modifier info as well
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string getMenuItemXMLString(System.Data.DataTable dt)
        {
            // Builds one <item> element per row, with name, price, class, three tax fields and
            // printer taken from the row after trimming and escaping. An empty table gives an
            // empty string.
            string str = "";
            try
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // SecurityElement.Escape turns characters such as & and < into entities, so an
                    // item named "Fish & Chips" is written as "Fish &amp; Chips" and the XML stays
                    // well-formed.
                    str += "<item name=\"" + SecurityElement.Escape(row["ITEM"].ToString().Trim()) + "\">";
                    str += "<price>" + SecurityElement.Escape(row["PRICE"].ToString().Trim()) + "</price>";
                    str += "<class>" + SecurityElement.Escape(row["CLS"].ToString().Trim()) + "</class>";
                    str += "<tax1>" + SecurityElement.Escape(row["TAX1"].ToString().Trim()) + "</tax1>";
                    str += "<tax2>" + SecurityElement.Escape(row["TAX2"].ToString().Trim()) + "</tax2>";
                    str += "<tax3>" + SecurityElement.Escape(row["TAX3"].ToString().Trim()) + "</tax3>";
                    str += "<printer>" + SecurityElement.Escape(row["PRINTER1"].ToString().Trim()) + "</printer>";

                    //forced modifers are stored in a seperate directory as another DBF
                    if (row["FMOD1_FILE"].ToString().Trim() != "")
                    {
                        // A non-empty FMOD column names a file in setup\FMOD-DTL. Its rows become
                        // <modifier> elements placed inside this <item> before the closing tag.
                        System.Data.DataTable choiceTable = Utilities.readDBFFIle(FreePosDBDirectory + @"\setup\FMOD-DTL\" + row["FMOD1_FILE"].ToString().Trim() + ".DBF");
                        if (choiceTable != null)
                        {
                           str += getItemDTLXMLString(choiceTable, row["FMOD1_FILE"].ToString().Trim());
                        }
                    }
                    // The second and third forced-modifier columns go through the same steps, so
                    // an item carries up to three modifier groups, in column order.
                    if (row["FMOD2_FILE"].ToString().Trim() != "")
                    {
                        System.Data.DataTable choiceTable = Utilities.readDBFFIle(FreePosDBDirectory + @"\setup\FMOD-DTL\" + row["FMOD2_FILE"].ToString().Trim() + ".DBF");
                        if (choiceTable != null)
                        {
                            str += getItemDTLXMLString(choiceTable, row["FMOD2_FILE"].ToString().Trim());
                        }
                    }
                    if (row["FMOD3_FILE"].ToString().Trim() != "")
                    {
                        System.Data.DataTable choiceTable = Utilities.readDBFFIle(FreePosDBDirectory + @"\setup\FMOD-DTL\" + row["FMOD3_FILE"].ToString().Trim() + ".DBF");
                        if (choiceTable != null)
                        {
                           str += getItemDTLXMLString(choiceTable, row["FMOD3_FILE"].ToString().Trim());
                        }
                    }
                    str += "</item>";
                }
                
            }
            catch (Exception e)
            {
                // A missing column or other error stops the loop, shows its message and returns
                // whatever text was built so far.
                MessageBox.Show(e.Message);
            }
            return str;
        }

        /// <summary>
        /// Generates the xml for the top most <choice> element
        /// Not for retrieval of details under the dtl files
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string getItemModifierXMLString(System.Data.DataTable dt)
        {
            // Emits one <choice> element per row of a FMOD-ITM table, with name, price, class and
            // taxes. Errors are swallowed and the text built so far is returned.
            string str = "";
            try
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    str += "<choice name=\"" + SecurityElement.Escape(row["FORCEDMOD"].ToString().Trim()) + "\">";
                    str += "<price>" + SecurityElement.Escape(row["FMOD_PRICE"].ToString().Trim()) + "</price>";
                    str += "<class>" + SecurityElement.Escape(row["CLS"].ToString().Trim()) + "</class>";
                    str += "<tax1>" + SecurityElement.Escape(row["TAX1"].ToString().Trim()) + "</tax1>";
                    str += "<tax2>" + SecurityElement.Escape(row["TAX2"].ToString().Trim()) + "</tax2>";
                    str += "<tax3>" + SecurityElement.Escape(row["TAX3"].ToString().Trim()) + "</tax3>";
                    str += "</choice>";
                }
            }
            catch
            {
            }
            return str;
        }


        public static string getItemDTLXMLString(System.Data.DataTable dt, string mod_file)
        {
            // For each question row of a FMOD-DTL table, opens a <modifier> element and fills it
            // with the choices read from the FMOD-ITM file named by mod_file.
            string str = "";
            try
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    str += "<modifier name=\"" + SecurityElement.Escape(row["QUESTION"].ToString().Trim()) + "\">";
                    // The choice path depends only on mod_file, not on the row. The same table is
                    // therefore read again for each question, and each question gets the same
                    // choices; a detail file with two questions yields two <modifier> elements,
                    // each holding the full choice list.
                    System.Data.DataTable choiceTable = Utilities.readDBFFIle(FreePosDBDirectory + @"\setup\FMOD-ITM\" + mod_file + ".DBF");
                    if (choiceTable != null)
                    {
                      str += getItemModifierXMLString(choiceTable);
                    }
                    str += "</modifier>";
                }
            }
            catch
            {
            }

            return str;
        
        }



        /// <summary>
        /// Generates the xml for the <modifier> elements of a category
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string getCategoryModifierXMLString(System.Data.DataTable dt)
        {
            // Emits one <modifier> element per row of a category's mods table, with price, class,
            // taxes and kitchen field held directly rather than as nested choices. Errors are
            // swallowed and the text built so far is returned.
            string str = "";
            try
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    str += "<modifier name=\"" + SecurityElement.Escape(row["MODIFIER"].ToString().Trim()) + "\">";
                    str += "<price>" + SecurityElement.Escape(row["PRICE"].ToString().Trim()) + "</price>";
                    str += "<class>" + SecurityElement.Escape(row["CLS"].ToString().Trim()) + "</class>";
                    str += "<tax1>" + SecurityElement.Escape(row["TAX1"].ToString().Trim()) + "</tax1>";
                    str += "<tax2>" + SecurityElement.Escape(row["TAX2"].ToString().Trim()) + "</tax2>";
                    str += "<tax3>" + SecurityElement.Escape(row["TAX3"].ToString().Trim()) + "</tax3>";
                    str += "<kitchen>" + SecurityElement.Escape(row["KITCHEN"].ToString().Trim()) + "</kitchen>";
                    str += "</modifier>";
                }
            }
            catch
            {
            }
            return str;
        
        }


        /// <summary>
        /// Reads all the POS menu files and converts them into XML format.
        /// </summary>
        /// <returns></returns>
        public static string readFreePOSMenu()
        {
            try
            {
                string path = FreePosDBDirectory + @"\setup\" + FreePosCategoryFile;
                
                // The declaration and root open here; </menu> is added only after every category
                // row has been written.
                string XMLStr = "<?xml version=\"1.0\"?><menu>";
               
                System.Data.DataTable catTable = Utilities.readDBFFIle(path);
                if (catTable != null)
                {
                    foreach (System.Data.DataRow categoryRow in catTable.Rows)
                    {
                        XMLStr += "<category name=\"" + SecurityElement.Escape(categoryRow["CATEGORY"].ToString().Trim()) + "\">";
                        // ITEM_FILE names the category's item table in the setup folder, without
                        // the .DBF extension.
                        string dbfPath = FreePosDBDirectory + @"\setup\" + categoryRow["ITEM_FILE"].ToString().Trim() + ".DBF";
                        System.Data.DataTable itemTable = Utilities.readDBFFIle(dbfPath);
                        if (itemTable != null)
                        {
                            XMLStr += Utilities.getMenuItemXMLString(itemTable);
                        }

                        //there is a mod file for every category
                        //but it is not always populated.
                        if (categoryRow["MOD_FILE"].ToString().Trim() != "")
                        {

                            // Category-level modifiers come from the mods subfolder and follow the
                            // items, still inside the <category> element.
                            System.Data.DataTable modTable = Utilities.readDBFFIle(FreePosDBDirectory + @"\setup\mods\" + categoryRow["MOD_FILE"].ToString().Trim() + ".DBF");
                            if (modTable != null)
                            {
                                XMLStr += Utilities.getCategoryModifierXMLString(modTable);
                            }
                        }
                        XMLStr += "</category>";
                    }
                    XMLStr += "</menu>";
                    // If the category table cannot be read, control skips this return and the
                    // method returns null.
                    return XMLStr;
                }
            }
            catch (Exception e)
            {
                // Errors are shown to the user, and the caller gets null rather than partial XML.
                MessageBox.Show(e.Message);
            }
            return null;
        }



        /// <summary>
        /// Does a simple HTTP GET request and returns the response body.
        /// Returns an empty string if the request fails.
        /// </summary>
        /// <param name="url"></param>
        public static string doHttpGet(string url)
        {
            try
            {
                // Reads the whole body in chunks of up to 8192 bytes (2048 * 4), decoding each
                // chunk as ASCII before appending it.
                System.Text.StringBuilder sBuilder = new StringBuilder();

                Byte[] byteBuffer = new Byte[2048 * 4];
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url);
                
                HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();

                Stream myResponseStream = myResponse.GetResponseStream();
                int x = 0;
                do
                { 
                    // Read returns 0 only at the end of the stream, which ends the loop; a short
                    // read just appends fewer characters.
                    x = myResponseStream.Read(byteBuffer, 0, byteBuffer.Length);
                    if (x != 0)
                    {
                        sBuilder.Append(System.Text.Encoding.ASCII.GetString(byteBuffer, 0, x));
                    }
                    
                } while (x > 0);

                myResponse.Close();


                return sBuilder.ToString();
            }
            catch (Exception e)
            {
                // For an HTTP error status the WebException carries the server's response, which
                // is closed here to release the connection. The message is logged, and the caller
                // gets an empty string, the same result as an empty body.
                if (e is WebException && ((WebException)e).Response != null) ((WebException)e).Response.Close();
                LogMessageToFile(e.Message);
                return String.Empty;
            }
        
        }

        /// <summary>
        /// Does an HTTP Post request; useful for sending the necessary actions to neworder.php
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string doHttpPost(string uri, string parameters)
        {
                // parameters:  key1=value1&key2=value2
                // or in JSON format:  {"key1":"value1", "key2":"value2"}
                WebRequest req = WebRequest.Create( uri );
                // The body is declared as form data; the parameters string is sent as given,
                // converted to ASCII bytes, with no further encoding here.
                req.ContentType = "application/x-www-form-urlencoded";
                req.Method = "POST";
                 byte[] bytes = System.Text.Encoding.ASCII.GetBytes(parameters);
                    // The byte count has to be set before the request stream is opened, since the
                    // request is sent with that length.
                    req.ContentLength = bytes.Length;
                    System.IO.Stream os = null;
                    try { // send the Post
                       os = req.GetRequestStream();
                       os.Write(bytes, 0, bytes.Length);   //Push it out there
                    } 
                    catch(WebException ex ) {
                        // A failure while sending is only recorded in Main.lastHttpError, and the
                        // method still goes on to ask for a response below.
                        Main.lastHttpError = ex.Message;
                    }
                    finally {
                       if(os != null)
                          os.Close();
                    }

                    try {
                       WebResponse resp = req.GetResponse();
                       if(resp== null) return null;
                       System.IO.StreamReader sr = 
                          new System.IO.StreamReader(resp.GetResponseStream());
                       string responseText = sr.ReadToEnd().Trim();
                       resp.Close();
                       return responseText;
                    } catch(WebException ex) {
                        // On failure the message goes to Main.lastHttpError, any error response is
                        // closed and null is returned. getPrettyHttpErrorMessage can turn that
                        // stored message into user text.
                        Main.lastHttpError = ex.Message;
                        if (ex.Response != null) ex.Response.Close();
                    }

                    return null;

            }

        static public string getPrettyHttpErrorMessage(string err)
        {
            // A null message gives an empty string.
            if (err == null)
            {
                return "";
            }
            // Matching is by substring, so a message such as "The remote server returned an error:
            // (404) Not Found." gets the not-found text. 404 is tested before 500.
            if (err.Contains("404"))
            {
                return "The server could not locate the content you have requested.";
            }
            else if (err.Contains("500"))
            {
                return "The server returned an error. This problem may be temporary.";

            }
            else
            {
                // Any other message is shown as is, after an HTTP ERROR prefix.
                return "HTTP ERROR: " + err;
            }
        }

        static public string getHttpErrorBrowserContent(string err)
        {
            // Returns the same fixed HTML block for any err value, including null, since the
            // markup does not depend on it.
            return "<div style=\"font-weight:bolder;color:#990000;padding:10px;font-size:1.3em;line-height:1.5em;font-family:Helvetica;\">There seems to be a problem communicating with the server at this time. You don't need to do anything - I will keep trying to connect until I succeed or until you shut me down.</div>";
        }


        /// <summary>
        /// Overwrites the contents of freepos_menu.xml on the desktop with new data
        /// </summary>
        /// <param name="xml"></param>
        public static void WriteFreePOSMenuToFile(string xml)
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            try
            {
                // WriteAllText creates the file or replaces an existing one; a failure is shown in
                // a message box.
                System.IO.File.WriteAllText(path + @"\freepos_menu.xml",xml);
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Writes a message to a text file which can be used to analysis/debug errors
        /// </summary>
        /// <param name="msg"></param>
        public static void LogMessageToFile(string msg)
        {

            // AppendText creates the log file if needed and adds to its end otherwise. It runs
            // before the try, so a failure to open the file reaches the caller.
            System.IO.StreamWriter w = System.IO.File.AppendText(GetTempPath() + "order_monitor_log.txt");
            try
            {
                // Each line holds the local time in general format, a colon, the message and a
                // trailing period.
                string logLine = System.String.Format("{0:G}: {1}.", System.DateTime.Now, msg);
                w.WriteLine(logLine);
            }
            finally
            {
                w.Close();
            }

        }

        public static string GetTempPath()
        {
            // Returns a fenreNo subfolder of the roaming application data folder, creating it when
            // missing. The result always ends with a backslash so a file name can be appended
            // directly.
            String path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!path.EndsWith("\\")) path += "\\";
            if (!Directory.Exists(path + "fenreNo"))
            {
                Directory.CreateDirectory(path + "fenreNo");
            }
            return path + "fenreNo\\";
        
        
        }

        public static string base64Decode(string data)
        {
            try
            {
                // Turns Base64 text into bytes and reads those bytes as UTF-8. Invalid Base64 is
                // logged and gives null.
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();

                byte[] todecode_byte = Convert.FromBase64String(data);
                // Counting chars first sizes the array exactly; for example, the three UTF-8 bytes
                // of "€" become one char.
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                return new String(decoded_char);
            }
            catch (Exception e)
            {
                LogMessageToFile(e.Message);
                return null;
            }
        
        }

        public static string base64Encode(string data)
        {
            try
            {
                // Characters outside ASCII become '?' before encoding, so a round trip through
                // base64Decode gives back the text only when it is plain ASCII. Null input is
                // logged and gives null.
                byte[] encData_byte = System.Text.Encoding.ASCII.GetBytes(data);
                return Convert.ToBase64String(encData_byte);
            }
            catch (Exception e)
            {
                LogMessageToFile(e.Message);
               return null;
            }
        }


        public static void forgetLogin()
        {
            // Blanks both stored values and saves at once so the cleared login persists.
            Properties.Settings.Default.Username = "";
            Properties.Settings.Default.Password = "";
            Properties.Settings.Default.Save();

        }
        public static void rememberLogin(string username,string password)
        {
            // The username is stored trimmed and unencrypted; only the password goes through
            // RijndaelEnhanced with Main's pass phrase and init vector. A null username throws
            // from Trim before anything is saved.
            Properties.Settings.Default.Username = username.Trim();
            try
            {
                RijndaelEnhanced re = new RijndaelEnhanced(Main.passPhrase, Main.initVector);
                string encPassword = re.Encrypt(password.Trim());
               
               Properties.Settings.Default.Password =  encPassword;
            }
            catch{
                // If encryption throws, a blank password is saved, so the stored password is
                // either encrypted or empty.
                Properties.Settings.Default.Password = "";
            }
            Properties.Settings.Default.Save();

        }

    }
}
