using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Nagware;
using NSESMSettings.NSAdvancedSettings.NSAdvancedRequests;
using renrorel;
using Xunit;

namespace Tests.Renrorel
{
    public class LicenceTests
    {
        [Fact]
        public void LicenceStateReportsTheValidatorsAnswerForTheEnteredKey()
        {
            string key = new Licensing().LicenseKey;
            Assert.Equal("License key : " + key + Environment.NewLine + "Key Status : Invalid", LicenseState.GetLicenseState(key));
        }

        // RC4 keystream applied to the data (the same operation enciphers and deciphers)
        private static byte[] Rc4(byte[] key, byte[] data)
        {
            byte[] s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 0xFF;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
            }
            byte[] result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
            }
            return result;
        }

        [Fact]
        public void CallHomePostsTheEncipheredCountsToTheLoopbackKeyServiceWhichLeavesTheKeyRefused()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener service = new HttpListener();
            service.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service.Start();
            string oldLink = O_AdvancedRequests.Link_LandetroKey;
            O_AdvancedRequests.Link_LandetroKey = "http://127.0.0.1:" + port + "/license/license.key";
            try
            {
                Task<string> received = Task.Run(() =>
                {
                    HttpListenerContext context = service.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    string request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + "\n" + body;
                    byte[] answer = Encoding.ASCII.GetBytes("unknown key");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                    return request;
                });
                AdvancedCallHome.ResetLANDETROKeyCall();
                Assert.False(AdvancedCallHome.IsKeyOk);
                Assert.True(received.Wait(10000));

                string[] lines = received.Result.Split('\n');
                Assert.Equal("POST /license/license.key", lines[0]);
                string[] fields = lines[1].Split('&');
                Assert.Equal("license=" + new Licensing().LicenseKey, fields[0]);
                Assert.Equal("path=/esm/", fields[1]);
                string hash = fields.Single(f => f.StartsWith("hashData=")).Substring("hashData=".Length);
                string data = Encoding.Default.GetString(Rc4(Encoding.Default.GetBytes("RC4-KEY-PLACEHOLDER"), Convert.FromBase64String(hash)));
                Assert.StartsWith("<Data><LKeyHash>", data);
                Assert.Contains("<NoSrvs>" + ComputerTypes.ServersCount + "</NoSrvs><NoEvts>-1</NoEvts>", data);
            }
            finally
            {
                O_AdvancedRequests.Link_LandetroKey = oldLink;
                AdvancedCallHome.ResetLANDETROKeyCall();
                service.Close();
            }
        }
    }
}
