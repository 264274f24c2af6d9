/*
 * Polls the URL under the "nerdDoroUrl" app setting in an endless loop and reads its XML, whose
 * root element is nerdDoroData, into a nerdDoroData object. It prints the measured time and
 * temperature, then stores a new row with those two values through the nerdDoro Entity Framework
 * context. Any exception in a pass is written to the console, the finally block closes the stream
 * and reader, and the loop goes on. A failed pass skips the five-second sleep and retries at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Data.Entity;
using System.Xml.Serialization;
using System.Xml;

namespace ndXml
{
    class Program
    {
        /// <summary>
        /// A single WebClient serves every pass of the loop.
        /// </summary>
        public static WebClient ndWebClient = new System.Net.WebClient();
        /// <summary>
        /// The stream and reader are kept in fields so the finally block can close them.
        /// </summary>
        public static Stream ndData;
        public static XmlReader ndxRdr;
        public static XmlSerializer xmlser;
        static void Main(string[] args)
        {
            nerdDoro nd = new nerdDoro();
            System.Console.WriteLine("Read nerdDoroData XML from web");
            while(true)
            {
                try
                {
                    XmlRootAttribute rootAttr = new XmlRootAttribute();
                    rootAttr.ElementName = "nerdDoroData";
                    rootAttr.IsNullable = true;
                    ndData = ndWebClient.OpenRead(System.Configuration.ConfigurationManager.AppSettings["nerdDoroUrl"]);
                    ndxRdr = XmlReader.Create(new StreamReader(ndData));



                    // The serializer is built on the first pass only and then reused, so rootAttr
                    // takes effect just that once.
                    xmlser ??=
                    new XmlSerializer(typeof(nerdDoroData), rootAttr);
                    nerdDoroData ndDeserialized =
                    (nerdDoroData)xmlser.Deserialize(ndxRdr);
                    System.Console.Write("At: " + ndDeserialized.currentMeasuredTime);
                    System.Console.WriteLine(" nerdDoro says the inside temperature is: " + ndDeserialized.currentTemperature0);

                    // Only the time and temperature are copied, leaving nerdDoroDataID at 0 for
                    // the database to assign.
                    nerdDoroData nd1 = new nerdDoroData()
                    {
                        currentMeasuredTime = ndDeserialized.currentMeasuredTime,
                        currentTemperature0 = ndDeserialized.currentTemperature0
                    };
                    nd.NerdDoros.Add(nd1);
                    nd.SaveChanges();
                    ndData.Close();
                    ndData.Dispose();
                    ndxRdr.Close();

                    // Waits 5000 ms, that is five seconds, after each successful pass.
                    System.Threading.Thread.Sleep(5000);
                }

                catch (System.TimeoutException tEx)
                {

                    System.Console.WriteLine("\n\r{0} TimeoutException Exception caught.", tEx);
                }
                catch (WebException webEx)
                {
                    System.Console.WriteLine("Caught: (WebException webEx)");
                }
                catch (XmlException xmlEx)
                {
                    System.Console.WriteLine("Caught: (XmlException xmlEx)");
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("\n\r{0} Exception caught.", ex);
                }
                finally
                {
                    // Runs after both success and failure, so the stream and reader may already be
                    // closed, which Close and Dispose allow.
                    if (ndData != null)
                    {
                        ndData.Close();
                        ndData.Dispose();
                    }
                    if (ndxRdr != null)
                    {
                        ndxRdr.Close();
                    }
                }
            }
        }
    }
}
