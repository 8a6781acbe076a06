/*
 * Shows message boxes and turns resources into base64 text and back. To encode, a resource is
 * either the text itself, written to bytes through a stream writer, or a file path read whole;
 * when FileStream rejects the text as a path, as it does for a URL, the bytes are downloaded
 * instead. Those bytes become a base64 char array, which EncodeResource turns into a string. To
 * decode, whitespace is stripped, the text is converted from base64, and a string, image, icon or
 * cursor is built according to a type name. The public getters and decodeResourceFromBase64 must
 * use the same literal type names. The only instance state is the comma delimiter array that the
 * constructor fills.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net;

namespace QuanoLix.easySuite.Controllers.CommonFunctions

{
    public class CommonFormFunctions
    {
        /// <summary>
        /// Filled once by the constructor from commaDelimiter, so changing commaDelimiter later
        /// leaves this array as it was.
        /// </summary>
        public char[] charCommaDelimiter;
        public string commaDelimiter = ",";
       // -----------------------------------------------------------------------
        #region "Constructor"
        public CommonFormFunctions()
        {
            charCommaDelimiter = commaDelimiter.ToCharArray();
        }
        #endregion		
        // -----------------------------------------------------------------------
        #region "Wrappers"
        // -----------------------------------------------------------------------
        #region "MsgBox"

        // -----------------------------------------------------------------------
        public DialogResult MsgBox(IWin32Window window, string message, string caption, MessageBoxButtons buttons)
        {
            DialogResult result = DialogResult.None;
            try
            {
                // If the owner window was already disposed, the box is shown again without an
                // owner.
                result = MessageBox.Show(window, message, caption, buttons);
            }
            catch (ObjectDisposedException)
            {
                // Only ObjectDisposedException falls back to an ownerless box; any other exception
                // from Show reaches the caller.
                result = MessageBox.Show(message, caption, buttons);
            }
            return result;
        }
        // ---------------------------------------------------------------------
        public DialogResult MsgBox(IWin32Window window, string message, string caption)
        {
            DialogResult result = DialogResult.None;
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            // This overload always shows a single OK button.
            result = MsgBox(window, message, caption, buttons);
            return result;
        }
        #endregion
        // -----------------------------------------------------------------------
        #region "Cursor"
        // -----------------------------------------------------------------------
        public void SetCursor(Cursor curType)
        {
        }

        public void SetCursor(Cursor curType, string strStatusBarText)
        {
        }
        #endregion
        // -----------------------------------------------------------------------
        #endregion
        // -----------------------------------------------------------------------
        #region "encode resources (as string) and "
        private static byte[] stringToByteArray(string str)
        {
            // StreamWriter uses UTF-8 without a byte order mark, which matches the UTF8.GetString
            // used in decodeResourceFromBase64.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(str);
            writer.Flush();

            byte[] returnByteArray;

            try
            {
                returnByteArray = new byte[stream.Length];
                // Writing left the position at the end of the stream, so without rewinding, Read
                // would copy zero bytes into the array.
                stream.Position = 0;
                Int64 numBytesRead = stream.Read(returnByteArray, 0, (int)stream.Length);
            }
            catch (Exception e)
            {
                // The exception is rethrown with the same message, and the original is kept as the
                // inner exception.
                throw new Exception(e.Message, e);
            }
            return returnByteArray;
        }
        
        public string EncodeResource(string res, string resourceType)
        {
            // A missing file or a failed download gives an empty string, not null.
            return charArrayToString(encodeResourceToBase64(res, resourceType));
        }

        private string charArrayToString(char[] charArray)
        {
            StringBuilder returnString = new StringBuilder("");
            if (charArray != null)
            {
                // The capacity is set to the array length, so a null array yields "" and otherwise
                // every char is appended in order.
                returnString = new StringBuilder(charArray.Length);
                for (int i = 0; i < charArray.Length; i++)
                {
                    returnString.Append(charArray[i]);
                }
            }
            return returnString.ToString();
        }
        
        private static char[] encodeResourceToBase64(string resource, string restype)
        {
            byte[] inStream = null;

            // Only the exact name "System.String" treats the resource as content; any other type
            // name treats it as a file path or URL.
            if (restype == "System.String")
            {
                inStream = stringToByteArray(resource);
            }
            else
            {
                try
                {
                    //read from the file
                    FileStream file = new FileStream(resource, FileMode.Open, FileAccess.Read);
                    // The whole file is read with a single Read call of the file's length, cast to
                    // int.
                    inStream = new byte[file.Length];
                    Int64 numBytesRead = file.Read(inStream, 0, (int)file.Length);
                    file.Close();
                }
                catch (ArgumentException )
                {
                    // FileStream throws ArgumentException or NotSupportedException for text that
                    // is not a usable path, such as one with a scheme colon, so the text is tried
                    // as a URL.
                    inStream = getData(resource);
                }
                catch (NotSupportedException )
                {
                    inStream = getData(resource);
                }
                catch (FileNotFoundException )
                {
                    //file does not exists. Ignore
                }
                catch (DirectoryNotFoundException )
                {
                    //file does not exists. Ignore
                }
                catch (Exception fileException)
                {
                    //exception of some other nature
                    throw fileException;
                }
            }

            if (inStream != null)
            {
                //encode to base64
                Int64 arrayLength = (Int64)(1.3333333333333333 * inStream.Length);
                // Base64 needs four chars for every three bytes, rounded up to a multiple of four.
                // For example, 10 bytes give 13 after truncation, 13 % 4 is 1, and 13 + 4 - 1
                // gives 16, which is the base64 length of 10 bytes.
                if (arrayLength % 4 != 0)
                {
                    arrayLength = arrayLength + 4 - (arrayLength % 4);
                }
                char[] returnByteArray = new char[arrayLength];

                try
                {
                    // The encoded chars, including any '=' padding, are written starting at index
                    // 0 of the sized array.
                    Convert.ToBase64CharArray(inStream, 0, inStream.Length, returnByteArray, 0);
                    return returnByteArray;
                }
                catch (ArgumentNullException aneEx)
                {
                    // The exception is rebuilt with the same parameter name and message.
                    throw new ArgumentNullException(aneEx.ParamName, aneEx.Message);
                }
                catch (ArgumentOutOfRangeException aoorEx)
                {
                    throw new ArgumentOutOfRangeException(aoorEx.ParamName, aoorEx.Message);
                }
            }
            else
            {
                // A skipped missing file or a failed download ends here, and charArrayToString
                // turns the null into "".
                return null;
            }
        }

        private static byte[] getData(string resource)
        {
            byte[] buffer = null;
            //if it is a http request
            Stream stream = null;
            if (resource != null)
            {
                if (resource != "")
                {
                    // Timeout is in milliseconds, so a request waits at most 10 seconds; any
                    // failure gives null.
                    WebRequest webRequest;
                    try
                    {
                        // Create chooses a request handler by the URI scheme; text that is not a
                        // well-formed URI gives null.
                        webRequest = WebRequest.Create(resource);
                    }
                    catch (UriFormatException )
                    {
                        return null;
                    }
                    //set timeout for the request..if url is invalid, ignore it

                    webRequest.Timeout = 10000;

                    WebResponse webResponse = null;
                    try
                    {
                        // Timeouts, HTTP error statuses and connection failures all end here and
                        // give null.
                        webResponse = webRequest.GetResponse();
                    }
                    catch (Exception )
                    {
                        return null;
                    }
                    if (webResponse != null)
                    {
                        // A response with no length or a length of zero gives null, even if a body
                        // follows.
                        if (webResponse.ContentLength > 0)
                        {
                            stream = webResponse.GetResponseStream();
                        }
                    }
                    if (stream != null)
                    {
                        buffer = ReadFully(stream);
                    }
                    // The response is closed only after ReadFully has consumed its stream, which
                    // releases the connection.
                    if (webResponse != null)
                    {
                        webResponse.Close();
                    }
                }
            }

            return buffer;
        }
        
        public static byte[] ReadFully(Stream stream)
        {
            // Reads in 32 KB chunks until Read returns zero.
            byte[] buffer = new byte[32768];
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    try
                    {
                        int read = stream.Read(buffer, 0, buffer.Length);
                        // A return of zero from Read marks the end of the stream, and the bytes
                        // collected so far are returned.
                        if (read <= 0)
                        {
                            return ms.ToArray();
                        }
                        ms.Write(buffer, 0, read);
                    }
                    catch (Exception )
                    {
                        // A read error discards any partial data and gives null, so the caller
                        // cannot tell it from an empty download.
                        return null;
                    }
                }
            }
        }
        #endregion		
        // -----------------------------------------------------------------------
        #region "decode resources and return as image, string icon, or cursor"
        private static Object decodeResource(string Resource, string SystemType)
        {
            // A null or empty resource gives null before any cleanup, so every getter returns null
            // for it.
            if (string.IsNullOrEmpty(Resource)) return null;

            // Strips the whitespace and line breaks that FormatStringForSave or wrapped text may
            // have added, because FromBase64String rejects the cleaned layout otherwise.
            Resource = Resource.Replace("\n", "");
            Resource = Resource.Replace("\r", "");
            Resource = Resource.Replace("\t", "");
            Resource = Resource.Replace(" ", "");

            return decodeResourceFromBase64(Resource, SystemType);
        }
        
        public Image GetDecodedImage(string resource)
        {
            // A null result casts to null, so a missing or bad image reaches the caller as null
            // rather than an exception.
            return (Image)decodeResource(resource, "System.Drawing.Image");
        }
        
        public static Icon GetDecodedIcon(string resource)
        {
            return (Icon)decodeResource(resource, "System.Drawing.Icon");
        }

        public static Cursor GetDecodedCursor(string resource)
        {
            return (Cursor)decodeResource(resource, "System.Windows.Forms.Cursor");
        }

        public static string GetDecodedString(string resource)
        {
            return (string)decodeResource(resource, "System.String");
        }
        
        private static object decodeResourceFromBase64(string resource, string restype)
        {
            if (string.IsNullOrEmpty(resource)) return null;

            try
            {
                object returnValue = null;

                byte[] buffer = null;
                try
                {
                    // Text that is not valid base64 gives null to the caller.
                    buffer = Convert.FromBase64String(resource);
                }
                catch (Exception ex)
                {
                    string message = ex.Message;
                    string stackTrace = ex.StackTrace;
                    return returnValue;
                }

                // The stream is left open, as Image.FromStream requires for as long as the image
                // is used.
                MemoryStream memoryStream = new MemoryStream(buffer);

                // Bad base64 or a failed image load gives null; a bad icon or cursor throws, is
                // caught by the outer handler, and also gives null.
                if (restype == "System.String")
                {
                    // UTF-8 decoding matches the UTF-8 bytes that stringToByteArray writes, so a
                    // string survives the round trip.
                    returnValue = System.Text.Encoding.UTF8.GetString(buffer);
                }
                else
                {
                    // At most one of these branches matches, so a type name not listed here leaves
                    // the result null.
                    if (restype == "System.Drawing.Image")
                    {
                        try
                        {
                            returnValue = Image.FromStream(memoryStream);
                        }
                        catch (Exception)
                        {
                            string message = "This is not a valid image.";
                            string caption = "Invalid Image";
                        }
                    }
                    if (restype == "System.Drawing.Icon")
                    {
                        // The Icon and Cursor constructors throw on data in the wrong format; the
                        // outer handler catches that and returns null.
                        returnValue = new Icon(memoryStream);
                    }
                    if (restype == "System.Windows.Forms.Cursor")
                    {
                        returnValue = new Cursor(memoryStream);
                    }
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                string stackTrace = ex.StackTrace;
                // Any error that reaches this outer handler gives null, the same result as an
                // empty resource.
                return null;
            }

        }
        #endregion
        // -----------------------------------------------------------------------
    }
}
