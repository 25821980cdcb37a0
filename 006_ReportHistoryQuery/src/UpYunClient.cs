/*
 * Talks to an UpYun storage bucket over its REST API: creating and deleting directories, deleting
 * files, listing a directory, downloading a file into a caller's stream, and uploading files
 * either in one PUT or in 1 MiB parts. RequestUp carries every call except DownFile. It prefixes
 * the bucket name to the path, builds the request with CreateRequest, signs it with
 * SignAuthorization and returns the headers and parsed body as an UPResponse. DownFile repeats the
 * same build-and-sign steps itself and streams the body out. A multipart upload runs in three
 * stages on one session uuid: CreateMulti initiates, InnerUpLoadMultiFile sends each part under
 * the part id the server asks for, and EndMulti completes once the server answers -1. The instance
 * holds only credentials, host and the part-id callback.
 */
using PersonalIncomeTaxDataBackup;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Threading;
 
namespace ReportHistoryQuery
{
    public class UpYunClient
    {
        /// <summary>
        /// Callback that receives each next part id the server requests during a multipart upload;
        /// the field is called directly for every part, so assign it before uploading anything
        /// larger than MultiFileSize.
        /// </summary>
        public delegate void SetNextId(int nid);
        public UpYunClient.SetNextId setNextId;
        public string BucketName { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        /// <summary>
        /// Used when the constructor gets a null or empty apiHost; request paths are appended to it
        /// as they are, so it carries no trailing slash.
        /// </summary>
        public string ApiHost { get; private set; } = "https://v0.api.upyun.com";
 
        /// <summary>
        /// 1,048,576 bytes: the largest file sent in a single PUT, the part size declared to the
        /// server and read per part, and the download buffer size.
        /// </summary>
        const int MultiFileSize = 1024 * 1024;
 
        //初始化
        public UpYunClient(string bucketName, string userName, string password, string apiHost = null)
        {
            this.BucketName = bucketName;
            this.UserName = userName;
            this.Password = password;
            // An empty or missing host from settings leaves the default host in place.
            if (!string.IsNullOrEmpty(apiHost))
                this.ApiHost = apiHost;
        }
        /// <summary>
        /// The storage named in config.ini beside the program: section [UpYun], keys bucket,
        /// operator, password and host (the API address; the public service when absent).
        /// </summary>
        public static UpYunClient FromSettings()
        {
            return new UpYunClient(Tools.CfgHelper.GetAppConfig("UpYun", "bucket"), Tools.CfgHelper.GetAppConfig("UpYun", "operator"),
                Tools.CfgHelper.GetAppConfig("UpYun", "password"), Tools.CfgHelper.GetAppConfig("UpYun", "host"));
        }
        //创建目录
        public void CreateDir(string path)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // The folder: true header on an empty POST asks for a directory at path; the response
            // is not inspected, so failure shows up only as an exception from RequestUp.
            dictionary.Add("folder", "true");
            UPResponse uPResponse= RequestUp(path, null, dictionary, "POST");
        }
        //删除目录
        public void DeleteDir(string path)
        {
            try
            {
                RequestUp(path, null, null, "DELETE");
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        //删除文件
        public void DeleteFile(string path)
        {
            try
            {
                RequestUp(path, null, null, "DELETE");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //上传文件
        //根据文件大小自动选择单文件和分片文件，建议使用
        public void UpLoadFile(string localPath, string remotePath)
        {
            // Example: a file of exactly 1,048,576 bytes goes in one PUT, while one of 1,048,577
            // bytes goes multipart as a 1,048,576-byte part and a 1-byte part.
            if (!File.Exists(localPath))
            {
                throw new Exception("文件不存在");
            }
            // FileShare.Read lets other readers open the file during the upload, and the using
            // block closes it on every path.
            FileStream filseStream = new FileStream(localPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            using (filseStream)
            {
                if (filseStream.Length <= MultiFileSize)
                {
                    this.InnerUpLoadSignFile(remotePath, filseStream);
                }
                else
                {
                    this.InnerUpLoadMultiFile(remotePath, filseStream);
                }
            }
        }
        //上传单文件
        public void UpLoadSignFile(string localPath, string remotePath)
        {
            if (!File.Exists(localPath))
            {
                throw new Exception("文件不存在");
            }
            FileStream filseStream = new FileStream(localPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            using (filseStream)
            {
                this.InnerUpLoadSignFile(remotePath, filseStream);
            }
        }
        //上传分片文件
        public void UpLoadMultiFile(string localPath, string remotePath)
        {
            if (!File.Exists(localPath))
            {
                throw new Exception("文件不存在");
            }
            FileStream filseStream = new FileStream(localPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            using (filseStream)
            {
                this.InnerUpLoadMultiFile(remotePath, filseStream);
            }
        }
        //目录列表
        public UPResponse DirList(string dir)
        {
            try
            {
               // The server's reply body is parsed into JSONData on the returned response.
               return RequestUp(dir, null, null, "GET");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void DownFile(string path, Stream acceptStream, Action<Int64> Progress)
        {
            // Same bucket prefix as RequestUp, so path must begin with a slash: bucket b and
            // /dir/f.txt give /b/dir/f.txt.
            string p = "/" + BucketName + path;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream requestStream = null;
            Stream responseStream = null;
            int count;
            long read;
            try { 
                request = CreateRequest(p, null, "GET");
                // The length is fixed at zero before signing because it is part of the signed
                // string.
                request.ContentLength = 0;
                string authorization = this.SignAuthorization(request, p);
                request.Headers.Add("Authorization", authorization);
                response= request.GetResponse() as HttpWebResponse;

                responseStream = response.GetResponseStream();
                byte[] buffer = new byte[MultiFileSize];
                count = 0;
                read = 0;
                // Copies until Read returns 0. Progress receives the running total of bytes, not
                // the chunk size, after every read, including the final empty one. acceptStream is
                // neither rewound nor closed here.
                do
                {
                    count = responseStream.Read(buffer, 0, MultiFileSize);
                    acceptStream.Write(buffer, 0, count);
                    read +=  count;
                    if(Progress!=null)
                    {
                        Progress((Int64)read);
                    }
                } while (count > 0);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Streams and response are closed and the request aborted whether the copy
                // finished or threw.
                if (responseStream != null)
                    responseStream.Close();
                if (requestStream != null)
                    requestStream.Close();
                if (response != null)
                    response.Close();
                if (request != null)
                    request.Abort();
            }
        }
        //上传单文件
        //path 为文件地址
        void InnerUpLoadSignFile(string path, FileStream file)
        {
            try
            {
                RequestUp(path, file, null, "PUT");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //上传分片文件
        void InnerUpLoadMultiFile(string path, FileStream file)
        {
            // tempResult holds the session uuid and then the first part id, in the order
            // CreateMulti returns them.
            string[] tempResult = this.CreateMulti(path, file);
            string uuid = tempResult[0];
            string nextid = tempResult[1];
             
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Every part carries the upload stage and the session uuid; only the part id header
            // changes between requests.
            dictionary.Add("X-Upyun-Multi-Stage", "upload");
            dictionary.Add("X-Upyun-Multi-Uuid", uuid);
            int nextidint = int.Parse(nextid);
            byte[] buffer = new byte[MultiFileSize];
            int counttemp = 0;
            long position = 0;
            int count = 0;
            // Failures are counted over the whole upload, not per part, since the counter is never
            // reset: the 21st failure, after 21 ten-second waits (210 s), rethrows.
            int TryConut = 20;
            do
            {
                try
                {


                    dictionary["X-Upyun-Part-Id"] = nextidint.ToString();
                    // The offset before reading is kept so a failed part can be read again from
                    // the same place.
                    position = file.Position;
                    counttemp = file.Read(buffer, 0, MultiFileSize);
                    // Each part is sent from a MemoryStream over just the bytes read; for a
                    // 2,500,000-byte file the third part is 2,500,000 − 2 × 1,048,576 = 402,848
                    // bytes.
                    UPResponse uPResponse = this.RequestUp(path, new MemoryStream(buffer, 0, counttemp), dictionary, "PUT");
                    // The server names the part it wants next; -1 means all parts have arrived,
                    // and the session is then completed before leaving the loop.
                    nextidint = int.Parse(uPResponse.Headers["X-Upyun-Next-Part-Id"]);
                    if (nextidint > -1)
                    {
                        setNextId(nextidint);
                    }
                    else if (nextidint == -1)
                    {
                        this.EndMulti(path, uuid);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // nextidint keeps its value on failure, so the retry is sent under the same
                    // part id.
                    Thread.Sleep(10000);
                    // The retry reads the same part again.
                    file.Position = position;
                    count += 1;
                    if (count > TryConut)
                    {
                        throw ex;
                    }
                }



            } while (counttemp > 0);
        }
        /// <summary>
        /// Opens a multipart session with an empty PUT that declares total length and part size;
        /// e.g. a 2,500,000-byte file declares 2500000 and 1048576. The reply headers supply the
        /// uuid and first part id.
        /// </summary>
        string[] CreateMulti(string path, FileStream file)
        {
            try
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("X-Upyun-Multi-Stage", "initiate");
                dictionary.Add("X-Upyun-Multi-Length", file.Length.ToString());
                dictionary.Add("X-Upyun-Multi-Part-Size", MultiFileSize.ToString());
                UPResponse uPResponse = this.RequestUp(path, null, dictionary, "PUT");
                string uuid = uPResponse.Headers["X-Upyun-Multi-Uuid"];
                string nextId = uPResponse.Headers["X-Upyun-Next-Part-Id"];
                return new string[] { uuid, nextId };
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //结束文件上传
        void EndMulti(string path, string uuid)
        {
            try
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                // The complete stage, with the uuid from CreateMulti, closes that session.
                dictionary.Add("X-Upyun-Multi-Stage", "complete");
                dictionary.Add("X-Upyun-Multi-Uuid", uuid);
                UPResponse uPResponse = this.RequestUp(path, null, dictionary, "PUT");
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        //请求服务器
        UPResponse RequestUp(string path, Stream data, Dictionary<string, string> headers, string Method = "GET")
        {
            // Example: bucket b and path /dir/f.txt sign and request /b/dir/f.txt, appended to
            // ApiHost.
            string p = "/" + BucketName + path;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream requestStream = null;
            Stream responseStream = null;
            try
            {
                request = this.CreateRequest(p, headers, Method);
                // Set before signing because SignAuthorization includes it. It is the stream's
                // whole Length, so data must start at position 0, as the freshly opened FileStream
                // and new MemoryStream passed here do.
                request.ContentLength = data == null ? 0 : data.Length;



                // Must follow CreateRequest, which sets the method that goes into the signature.
                string authorization = this.SignAuthorization(request, p);
                request.Headers.Add("Authorization", authorization);

                if (data != null)
                {
                    requestStream = request.GetRequestStream();
                    data.CopyTo(requestStream);
                }
                response = request.GetResponse() as HttpWebResponse;
                // The body is read to the end and returned with the response headers; an empty
                // body leaves JSONData null.
                responseStream = response.GetResponseStream();
                using (StreamReader sr = new StreamReader(responseStream))
                {
                    string str = sr.ReadToEnd();
                    return new UPResponse(response.Headers, str);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on every path, after the return value has already been built from the
                // headers and body.
                if (responseStream != null)
                    responseStream.Close();
                if (requestStream != null)
                    requestStream.Close();
                if (response != null)
                    response.Close();
                if (request != null)
                    request.Abort();
            }
        }
        //生成授权
        string SignAuthorization(HttpWebRequest request, string path)
        {

            // One instant feeds both the signed date text and the Date header, so the two agree.
            DateTime dateTime = DateTime.UtcNow;
            // en-US culture keeps day and month names in English whatever the machine culture is.
            string dataStr = dateTime.ToString("ddd, dd MMM yyyy HH':'mm':'ss 'GMT'", CultureInfo.CreateSpecificCulture("en-US"));
            // Only the MD5 of the password enters the signature; the password itself is not placed
            // in the request.
            string passmd5 = MD5Helper.GetMD5(this.Password);

            //HttpMethod
            //URI
            //Date
            //Content-Length
            request.Date = dateTime;

            // Example: a DELETE of /b/x.bin signs DELETE&/b/x.bin&<date>&0&<MD5 of password>, then
            // hashes that string. Math.Max turns the -1 HttpWebRequest reports for an unset length
            // into 0.
            string signStr = string.Format("{0}&{1}&{2}&{3}&{4}", request.Method, path, dataStr, Math.Max(0,request.ContentLength), passmd5);
            signStr = MD5Helper.GetMD5(signStr);

            // Sent as the Authorization header: UpYun, the operator name, a colon and the hash.
            return "UpYun " + this.UserName + ":" + signStr;
        }
        //创建请求
        HttpWebRequest CreateRequest(string path, Dictionary<string, string> headers, string Method = "GET")
        {
            string api = this.ApiHost + path;
            HttpWebRequest request = WebRequest.Create(api) as HttpWebRequest;

            // ServicePointManager.SecurityProtocol is process-wide, so this assignment affects
            // every later connection in the program, not only this request.
            if (api.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                request.ProtocolVersion = HttpVersion.Version10;
                // TLS 1.0 / 1.1 (768) / 1.2 (3072)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | (SecurityProtocolType)768 | (SecurityProtocolType)3072;
            } 
            if (headers != null)
            {
                foreach (var h in headers)
                {
                    // Caller headers are added before the fixed ones below.
                    request.Headers.Add(h.Key, h.Value);
                }
            }

            request.Accept = "application/json" ;

            request.ReadWriteTimeout = 1200000;
            request.ContentType = "application/json";
            request.UserAgent = "SOLMEREN";


            request.Method = Method;
            // The body is sent at once instead of waiting for an interim 100 Continue reply.
            request.ServicePoint.Expect100Continue = false;
            // Both this and ReadWriteTimeout are 1,200,000 ms, that is 20 minutes.
            request.Timeout = 1200000;
            return request;
        }

    }
    /// <summary>
    /// Result of one request: the response headers, the raw body and the body parsed as a JSON
    /// object; JSONData stays null when the body is null or empty.
    /// </summary>
    public class UPResponse
    {
        public WebHeaderCollection Headers;
        string SourseBody;
        public JavaScriptObject JSONData;
        public UPResponse(WebHeaderCollection headers, string body)
        {
            this.Headers = headers;
            this.SourseBody = body;
            if (!string.IsNullOrEmpty(body))
            {
                this.JSONData = SOLMEREN.Tools.JSON.Parse<JavaScriptObject>(body);
            }
        }
    }
}
