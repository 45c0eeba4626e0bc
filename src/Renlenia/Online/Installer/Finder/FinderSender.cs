using Newtonsoft.Json;
using System;
using System.Net;
using System.Collections.Generic;
using System.Net.Sockets;
using Renlenia.Online.Installer.Utils;
using System.Management;
using System.IO;

namespace Renlenia.Online.Installer.Finder
{
    public static class FinderSender
    {
        private const string API_URL = @"https://mcs.ctobsnssdk.com/v2/event/json";

        private const string API_METHOD = @"POST";

        private const string API_CONTENT_TYPE = @"application/json";

        private const string API_HEADER_AUTH_KEY = @"X-MCS-AppKey";

        private const string API_HEADER_AUTH_VALUE = @"<APP_KEY>";

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(FinderSender));

        private static string smBiosUuid = string.Empty;

        private static string userUniqueId = string.Empty;

        private static FinderHeader header = null;
        private const string Win32_ComputerSystemProduct = "Win32_ComputerSystemProduct";
        private const string UUID = "UUID";



        /// <summary>
        /// Despite its name, this runs synchronously on the caller's thread. Any exception from
        /// building or sending the message is caught and logged as a warning, so callers never see
        /// a failure.
        /// </summary>
        public static void SendEventAsync(FinderEvent finderEvent)
        {
            try
            {
                var msg = new FinderMessage()
                {
                    User = new FinderUser(Uid),
                    Header = Header,
                    Events = new List<FinderEvent>(1) { finderEvent }
                };

                // Only a throttled (429) answer causes a resend. The event is sent again in the
                // same call. Every other failure returns false and the event is dropped.
                var sent = SendFinderMessage(msg, out var needRetryAndWaiting);
                if (!sent && needRetryAndWaiting)
                {
                    SendEventAsync(finderEvent);
                }
            }
            catch (Exception e)
            {
                // some message fail is temporarily. upload by chance
                logger.Warn("Send finder message fail, Event:{" + finderEvent?.EventName + "}", e);
            }
        }

        static bool SendFinderMessage(FinderMessage message, out bool needRetryAndWaiting)
        {
            // This is assigned first so that every path that does not raise reports "no retry".
            // Only the 429 case changes it.
            needRetryAndWaiting = false;
            if (!(WebRequest.Create(Environment.GetEnvironmentVariable("FINDER_API_URL") ?? API_URL) is HttpWebRequest request))
            {
                throw new InvalidOperationException("Illegal WebRequest!");
            }

            string json = JsonConvert.SerializeObject(message);
            HttpWebResponse response;
            try
            {
                request.Method = API_METHOD;
                request.ContentType = API_CONTENT_TYPE;
                request.Headers.Add(API_HEADER_AUTH_KEY, API_HEADER_AUTH_VALUE);
                using (Stream stream = request.GetRequestStream())
                using (StreamWriter streamWriter = new StreamWriter(stream))
                {
                    streamWriter.Write(json);
                }
                response = request.GetResponse() as HttpWebResponse;
            }
            catch (WebException e)
            {
                // HttpWebRequest throws WebException for non-success status codes. When that
                // exception carries a response, the status is still routed through the switch
                // below. Failures with no response, such as DNS or connection errors, are rethrown
                // and end up logged by SendEventAsync.
                if (e.Response is HttpWebResponse result)
                {
                    response = result;
                }
                else
                {
                    throw;
                }
            }

            if (response == null)
                throw new Exception("response is null");
            // The status is compared as an int because 429 has no named member in the
            // HttpStatusCode enum available to this framework. This keeps every case in one
            // switch.
            switch ((int)response.StatusCode)
            {
                case (int)HttpStatusCode.OK:
                    {
                        logger.Info("Send finder message success!" + Environment.NewLine + @"body--> " + json);
                        // A 200 status alone does not count as success. The body must deserialize
                        // with a message equal to "success", ignoring case. An empty body or a
                        // missing message gives false.
                        return IsContainSuccessResponse(response);
                    }

                case (int)HttpStatusCode.BadRequest:
                    {
                        logger.Info("Send finder message error. The request was wrong. Process useless data." + Environment.NewLine + @"body--> " + json);
                        return false;
                    }

                case (int)HttpStatusCode.RequestEntityTooLarge:
                    {
                        logger.Info($"Send finder message error. Business reduced data calculated.Event count: {message.Events.Count}");
                        return false;
                    }

                case 429:
                    {
                        needRetryAndWaiting = true;
                        logger.Info("Send finder message temporarily fail. The request was throttled. Resend logs later.");
                        return false;
                    }

                case (int)HttpStatusCode.ServiceUnavailable:
                    {
                        logger.Info("Send finder message fail. Service error. Resend logs later.");
                        return false;
                    }
                default:
                    {
                        // Any status not listed here becomes an exception. That exception is
                        // caught and logged in SendEventAsync, so the event is not resent.
                        throw new Exception($@"unknown HttpStatusCode:{(int)response.StatusCode}");
                    }
            }
        }

        private static bool IsContainSuccessResponse(WebResponse response)
        {
            using (Stream receiveStream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(receiveStream))
            {
                var responseJson = reader.ReadToEnd();
                var finderResponse = JsonConvert.DeserializeObject<FinderResponse>(responseJson);
                return finderResponse?.Message?.Equals("success", StringComparison.OrdinalIgnoreCase) ?? false;
            }
        }

        static FinderHeader Header
        {
            get
            {
                // The header is built once and reused. The app version and IPv4 address are
                // therefore fixed for the lifetime of the process.
                if (header == null)
                {
                    header = new FinderHeader(Installer.Common.Config.AppVersion, GetIPv4());
                }
                return header;
            }
        }

        /// <summary>
        /// Returns the first IPv4 address in the order DNS lists them. It returns an empty string
        /// if there is none or the lookup fails.
        /// </summary>
        static string GetIPv4()
        {
            try
            {
                // 获取本机的IP列表。IP列表也可能包含IPv4地址。
                var addressList = Dns.GetHostEntry(Environment.MachineName).AddressList;

                // 遍历IP列表
                foreach (var ipaddress in addressList)
                {
                    // 若为IPv4地址
                    if (ipaddress.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return ipaddress.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Warn("Fetch ip address failed", e);
            }
            return string.Empty;
        }
        static private string Uid
        {
            get
            {
                // The id is resolved once per process in this priority order: campaign id, SMBIOS
                // UUID, then the registry-stored id. An empty result is not treated as cached, so
                // the lookup runs again on the next call.
                if (!string.IsNullOrEmpty(userUniqueId))
                {
                    return userUniqueId;
                }

                // 先使用 campaign id 中的 uid 中的 uuid
                var uidFromCampaign = Installer.Common.Config.WebCampaign?.ID;
                if (!string.IsNullOrEmpty(uidFromCampaign))
                {
                    userUniqueId = uidFromCampaign;
                    return userUniqueId;
                }

                var uidFromSmBios = GetSmBiosUuid();
                if (!string.IsNullOrEmpty(uidFromSmBios))
                {
                    userUniqueId = uidFromSmBios;
                    return uidFromSmBios;
                }

                // This can be empty if the registry access fails. In that case the message goes
                // out with an empty user id, and the next call tries again.
                userUniqueId = GetUserUniqueId();
                return userUniqueId;
            }
        }

        public static string GetSmBiosUuid()
        {
            try
            {

                // This is a separate cache for the hardware UUID, so repeated calls skip the WMI
                // query once a value has been found.
                if (!string.IsNullOrEmpty(smBiosUuid))
                {
                    return smBiosUuid;
                }
                using (ManagementClass c = new ManagementClass(Win32_ComputerSystemProduct))
                {
                    foreach (ManagementBaseObject o in c.GetInstances())
                    {
                        using (o)
                        {
                            // The "as" cast yields null when the property is absent or not a
                            // string. Such instances are skipped and the next one is tried.
                            var u = o[UUID] as string;
                            if (!string.IsNullOrEmpty(u))
                            {
                                smBiosUuid = u;
                                return smBiosUuid;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Info("Fetch UUID error", e);
            }
            return string.Empty;
        }

        private static string GetUserUniqueId()
        {
            try
            {
                var uid = RegistryUtils.GetUserUniqueId();
                if (string.IsNullOrEmpty(uid))
                {
                    // A new GUID is generated only when none is stored. It is written back so
                    // later runs report the same user id.
                    uid = Guid.NewGuid().ToString().ToUpper();
                    RegistryUtils.SetUserUniqueId(uid);
                }
                return uid;
            }
            catch (Exception e)
            {
                logger.Warn("Fetch unique id error", e);
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// With opt-in serialization, only members marked JsonProperty reach the JSON payload.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FinderUser
    {
        internal FinderUser(string uid)
        {
            UserUniqueId = uid;
        }

        [JsonProperty("user_unique_id")]
        public string UserUniqueId { get; }
    }
}
