/*
 * Wraps WebClient so that every request it creates gets a 1 MiB (1048576-byte) receive buffer on
 * its service point.
 */
using System;
using System.Net;

namespace App{

    /*
     * https://stackoverflow.com/questions/9099011/slow-download-with-net-webrequest
     */

    class DownloadClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            ((HttpWebRequest)request).ServicePoint.ReceiveBufferSize = 1048576;
            return request;
        }
    }
}
