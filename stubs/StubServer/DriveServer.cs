// Stand-in for Google's Drive v2 REST server, Google sign-in's token and the vendor site, on an
// HttpListener at http://127.0.0.1:PORT/. Drive requests need the bearer token that Start writes into the
// program's sign-in store (as GoogleWebAuthorizationBroker reads it); others get 401.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Util.Store;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class DriveServer : IDisposable
    {
        public readonly DriveStore Store;
        public string LatestVersion;
        public readonly string AccessToken = Guid.NewGuid().ToString("N");
        public int Port { get; private set; }
        public string DriveApiUrl { get { return "http://127.0.0.1:" + Port + "/drive/v2/"; } }
        public string VendorUrl { get { return "http://127.0.0.1:" + Port + "/vendor/"; } }

        private readonly HttpListener m_listener = new HttpListener();
        private readonly Dictionary<string, UploadSession> m_uploads = new Dictionary<string, UploadSession>();

        private class UploadSession
        {
            public string FileId;
            public JObject Metadata;
            public string ContentType;
            public MemoryStream Data = new MemoryStream();
        }

        private class HttpError : Exception
        {
            public readonly int Status;
            public HttpError(int status, string message) : base(message) { Status = status; }
        }

        public DriveServer(string account, string latestVersion)
        {
            Store = new DriveStore(account);
            LatestVersion = latestVersion;
        }

        public void Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            WriteSignInToken();
            Task.Run(async () =>
            {
                while (m_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await m_listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    var _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        /// <summary>
        /// Writes a token that this server accepts where the program's FileDataStore("Skyfiles") keeps the
        /// sign-in of user "user", valid for ten years, so no browser sign-in is needed.
        /// </summary>
        public void WriteSignInToken()
        {
            var token = new TokenResponse
            {
                AccessToken = AccessToken,
                TokenType = "Bearer",
                ExpiresInSeconds = 10L * 365 * 24 * 3600,
                Scope = "https://www.googleapis.com/auth/drive",
                IssuedUtc = DateTime.UtcNow
            };
            new FileDataStore("Skyfiles", false).StoreAsync("user", token).Wait();
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            try
            {
                string path = request.Url.AbsolutePath;
                if (path.StartsWith("/vendor/"))
                {
                    HandleVendor(path.Substring("/vendor/".Length), request, response);
                    return;
                }
                if (request.Headers["Authorization"] != "Bearer " + AccessToken)
                {
                    throw new HttpError(401, "Invalid Credentials");
                }
                byte[] body;
                using (var ms = new MemoryStream())
                {
                    Stream input = request.Headers["Content-Encoding"] == "gzip" ? new GZipStream(request.InputStream, CompressionMode.Decompress) : request.InputStream;
                    input.CopyTo(ms);
                    body = ms.ToArray();
                }
                lock (Store)
                {
                    if (path.StartsWith("/upload/drive/v2/files"))
                    {
                        HandleUpload(path.Substring("/upload/drive/v2/files".Length).Trim('/'), request, body, response);
                    }
                    else if (path.StartsWith("/drive/v2/"))
                    {
                        HandleDrive(path.Substring("/drive/v2/".Length).Split('/'), request, body, response);
                    }
                    else
                    {
                        throw new HttpError(404, "Not Found");
                    }
                }
            }
            catch (Exception ex)
            {
                var error = ex as HttpError ?? new HttpError(ex is ArgumentException ? 400 : 500, ex.Message);
                try
                {
                    WriteJson(response, error.Status, new JObject { ["error"] = new JObject { ["code"] = error.Status, ["message"] = error.Message } });
                }
                catch (Exception)
                {
                }
            }
        }

        private void HandleVendor(string path, HttpListenerRequest request, HttpListenerResponse response)
        {
            if (path == "latest-version")
            {
                WriteBytes(response, 200, "text/plain", Encoding.UTF8.GetBytes(LatestVersion));
            }
            else if (path == "activate" && request.HttpMethod == "POST")
            {
                // The licence server stand-in refuses every key.
                WriteBytes(response, 403, "text/plain", Encoding.UTF8.GetBytes("This license key is not valid."));
            }
            else
            {
                throw new HttpError(404, "Not Found");
            }
        }

        private DriveItem Require(string id)
        {
            DriveItem item = Store.Find(id);
            if (item == null)
            {
                throw new HttpError(404, "File not found: " + id);
            }
            return item;
        }

        private void HandleDrive(string[] parts, HttpListenerRequest request, byte[] body, HttpListenerResponse response)
        {
            string method = request.HttpMethod;
            JObject json = body.Length > 0 ? JObject.Parse(Encoding.UTF8.GetString(body)) : new JObject();
            if (parts[0] == "about" && method == "GET")
            {
                WriteJson(response, 200, new JObject { ["kind"] = "drive#about", ["user"] = new JObject { ["emailAddress"] = Store.Account } });
                return;
            }
            if (parts[0] != "files")
            {
                throw new HttpError(404, "Not Found");
            }
            if (parts.Length == 1 && method == "GET")
            {
                List(request, response);
                return;
            }
            if (parts.Length == 1 && method == "POST")
            {
                DriveItem created = CreateFromMetadata(json);
                WriteJson(response, 200, ToJson(created));
                return;
            }

            DriveItem item = Require(parts[1]);
            string action = parts.Length > 2 ? parts[2] : null;
            if (action == null && method == "GET")
            {
                if (request.QueryString.GetValues("alt") != null && request.QueryString.GetValues("alt").Contains("media"))
                {
                    if (item.IsFolder)
                    {
                        throw new HttpError(403, "Folders have no content");
                    }
                    WriteContent(item, request, response);
                }
                else
                {
                    WriteJson(response, 200, ToJson(item));
                }
            }
            else if (action == null && method == "PUT")
            {
                RequireEditable(item);
                ApplyMetadata(item, json);
                WriteJson(response, 200, ToJson(item));
            }
            else if (action == null && method == "DELETE")
            {
                RequireOwner(item);
                Store.Delete(item);
                WriteBytes(response, 204, null, new byte[0]);
            }
            else if ((action == "trash" || action == "untrash") && method == "POST")
            {
                RequireOwner(item);
                Store.SetTrashed(item, action == "trash");
                WriteJson(response, 200, ToJson(item));
            }
            else if (action == "copy" && method == "POST")
            {
                if (item.IsFolder)
                {
                    throw new HttpError(400, "Folders cannot be copied");
                }
                DriveItem copy = Store.Add((string)json["title"] ?? "Copy of " + item.Title, item.MimeType, null);
                copy.Content = item.Content;
                copy.Parents.AddRange(ParentIds(json) ?? item.Parents.Where(p => Store.OwnedByMe(Store.Find(p))));
                if (copy.Parents.Count == 0)
                {
                    copy.Parents.Add(DriveStore.RootId);
                }
                WriteJson(response, 200, ToJson(copy));
            }
            else if (action == "export" && method == "GET")
            {
                if (!item.IsGoogleType || item.IsFolder)
                {
                    throw new HttpError(400, "Export only supports Google Docs");
                }
                WriteContent(item, request, response);
            }
            else if (action == "parents" && parts.Length == 3 && method == "POST")
            {
                DriveItem parent = Require((string)json["id"]);
                if (!parent.IsFolder || parent.Id == item.Id)
                {
                    throw new HttpError(400, "Invalid parent");
                }
                if (!item.Parents.Contains(parent.Id))
                {
                    item.Parents.Add(parent.Id);
                    item.Trashed = item.Trashed && parent.Trashed;
                }
                WriteJson(response, 200, new JObject { ["kind"] = "drive#parentReference", ["id"] = parent.Id });
            }
            else if (action == "parents" && parts.Length == 4 && method == "DELETE")
            {
                if (!item.Parents.Remove(Store.Resolve(parts[3])))
                {
                    throw new HttpError(404, "Parent not found: " + parts[3]);
                }
                WriteBytes(response, 204, null, new byte[0]);
            }
            else if (action == "permissions" && method == "POST")
            {
                RequireOwner(item);
                string role = (string)json["role"], value = (string)json["value"];
                if ((role != "reader" && role != "writer") || string.IsNullOrEmpty(value) || (string)json["type"] != "user")
                {
                    throw new HttpError(400, "Invalid permission");
                }
                var permission = new Permission { Id = "p" + Guid.NewGuid().ToString("N").Substring(0, 8), Role = role, Type = "user", Value = value };
                item.Permissions.Add(permission);
                WriteJson(response, 200, new JObject { ["kind"] = "drive#permission", ["id"] = permission.Id, ["role"] = role, ["type"] = "user", ["value"] = value });
            }
            else
            {
                throw new HttpError(404, "Not Found");
            }
        }

        private void RequireOwner(DriveItem item)
        {
            if (!Store.OwnedByMe(item))
            {
                throw new HttpError(403, "The user does not have sufficient permissions for this file.");
            }
        }

        private void RequireEditable(DriveItem item)
        {
            if (!Store.Editable(item))
            {
                throw new HttpError(403, "The user does not have sufficient permissions for this file.");
            }
        }

        private void List(HttpListenerRequest request, HttpListenerResponse response)
        {
            List<DriveItem> items = Store.Query(request.QueryString["q"], request.QueryString["orderBy"]);
            int maxResults = Math.Min(int.Parse(request.QueryString["maxResults"] ?? "100"), 1000);
            int offset = int.Parse(request.QueryString["pageToken"] ?? "0");
            var result = new JObject
            {
                ["kind"] = "drive#fileList",
                ["items"] = new JArray(items.Skip(offset).Take(maxResults).Select(ToJson))
            };
            if (offset + maxResults < items.Count)
            {
                result["nextPageToken"] = (offset + maxResults).ToString();
            }
            WriteJson(response, 200, result);
        }

        private static IEnumerable<string> ParentIds(JObject json)
        {
            var parents = json["parents"] as JArray;
            return parents == null || parents.Count == 0 ? null : parents.Select(p => (string)p["id"]).ToList();
        }

        private DriveItem CreateFromMetadata(JObject json)
        {
            string mimeType = (string)json["mimeType"];
            string title = (string)json["title"] ?? "Untitled";
            if (string.IsNullOrEmpty(mimeType) || mimeType == "application/octet-stream")
            {
                mimeType = System.Web.MimeMapping.GetMimeMapping(title);
            }
            IEnumerable<string> parents = ParentIds(json) ?? new[] { "root" };
            foreach (string parentId in parents)
            {
                DriveItem parent = Require(parentId);
                if (!parent.IsFolder)
                {
                    throw new HttpError(400, "Parent is not a folder: " + parentId);
                }
                RequireEditable(parent);
            }
            DriveItem item = Store.Add(title, mimeType, null);
            item.Parents.AddRange(parents.Select(Store.Resolve));
            ApplyMetadata(item, json);
            return item;
        }

        private void ApplyMetadata(DriveItem item, JObject json)
        {
            if (json["title"] != null && (string)json["title"] != item.Title)
            {
                item.Title = (string)json["title"];
                item.ModifiedDate = DateTime.UtcNow;
            }
            if (json["labels"] != null && json["labels"]["starred"] != null)
            {
                item.Starred = (bool)json["labels"]["starred"];
            }
            item.Version++;
        }

        private static readonly Dictionary<string, string[]> s_conversions = new Dictionary<string, string[]>
        {
            { "application/vnd.google-apps.document", new[] { ".doc", ".docx", ".odt", ".rtf", ".txt", ".html", ".htm" } },
            { "application/vnd.google-apps.spreadsheet", new[] { ".xls", ".xlsx", ".ods", ".csv", ".tsv" } },
            { "application/vnd.google-apps.presentation", new[] { ".ppt", ".pptx", ".odp" } },
        };

        /// <summary>
        /// Resumable uploads: a POST or PUT with uploadType=resumable opens a session and answers its
        /// address; PUTs to that address send the bytes in chunks (Content-Range) and the last one answers
        /// the file. Metadata asking for a Google type converts the upload; Office files that are not
        /// zip packages cannot be converted.
        /// </summary>
        private void HandleUpload(string fileId, HttpListenerRequest request, byte[] body, HttpListenerResponse response)
        {
            if (request.QueryString["uploadType"] != "resumable")
            {
                throw new HttpError(400, "Only resumable uploads are supported");
            }
            string uploadId = request.QueryString["upload_id"];
            if (uploadId == null)
            {
                if (fileId.Length > 0)
                {
                    RequireEditable(Require(fileId));
                }
                uploadId = Guid.NewGuid().ToString("N");
                m_uploads[uploadId] = new UploadSession
                {
                    FileId = fileId.Length > 0 ? fileId : null,
                    Metadata = body.Length > 0 ? JObject.Parse(Encoding.UTF8.GetString(body)) : new JObject(),
                    ContentType = request.Headers["X-Upload-Content-Type"]
                };
                response.AddHeader("Location", "http://127.0.0.1:" + Port + request.Url.AbsolutePath + "?uploadType=resumable&upload_id=" + uploadId);
                WriteBytes(response, 200, null, new byte[0]);
                return;
            }

            UploadSession session;
            if (!m_uploads.TryGetValue(uploadId, out session))
            {
                throw new HttpError(404, "Upload session not found");
            }
            // Content-Range: "bytes first-last/total", "bytes */total" or with "*" as total while unknown.
            string range = request.Headers["Content-Range"] ?? "bytes */" + body.Length;
            string[] rangeParts = range.Substring("bytes ".Length).Split('/');
            if (rangeParts[0] != "*")
            {
                long first = long.Parse(rangeParts[0].Split('-')[0]);
                if (first != session.Data.Length)
                {
                    throw new HttpError(400, "Chunk does not continue the upload");
                }
                session.Data.Write(body, 0, body.Length);
            }
            if (rangeParts[1] == "*" || long.Parse(rangeParts[1]) > session.Data.Length)
            {
                if (session.Data.Length > 0)
                {
                    response.AddHeader("Range", "bytes=0-" + (session.Data.Length - 1));
                }
                WriteBytes(response, 308, null, new byte[0]);
                return;
            }

            m_uploads.Remove(uploadId);
            DriveItem item;
            if (session.FileId != null)
            {
                item = Require(session.FileId);
                ApplyMetadata(item, session.Metadata);
            }
            else
            {
                string wanted = (string)session.Metadata["mimeType"];
                string[] extensions;
                if (wanted != null && s_conversions.TryGetValue(wanted, out extensions))
                {
                    string ext = Path.GetExtension((string)session.Metadata["title"] ?? string.Empty).ToLowerInvariant();
                    byte[] data = session.Data.ToArray();
                    bool isZipPackage = data.Length >= 2 && data[0] == 'P' && data[1] == 'K';
                    if (!extensions.Contains(ext) || (ext.EndsWith("x") && !isZipPackage))
                    {
                        throw new HttpError(400, "Unable to convert this file to " + wanted);
                    }
                }
                else if (wanted == null || wanted == "application/octet-stream")
                {
                    session.Metadata["mimeType"] = session.ContentType;
                }
                item = CreateFromMetadata(session.Metadata);
            }
            item.Content = session.Data.ToArray();
            item.ModifiedDate = DateTime.UtcNow;
            WriteJson(response, 200, ToJson(item));
        }

        private void WriteContent(DriveItem item, HttpListenerRequest request, HttpListenerResponse response)
        {
            byte[] content = item.Content;
            string range = request.Headers["Range"];
            if (range == null || content.Length == 0)
            {
                WriteBytes(response, 200, "application/octet-stream", content);
                return;
            }
            string[] bounds = range.Substring("bytes=".Length).Split('-');
            long first = long.Parse(bounds[0]);
            long last = bounds[1].Length > 0 ? Math.Min(long.Parse(bounds[1]), content.Length - 1) : content.Length - 1;
            if (first >= content.Length)
            {
                response.AddHeader("Content-Range", "bytes */" + content.Length);
                WriteBytes(response, 416, null, new byte[0]);
                return;
            }
            response.AddHeader("Content-Range", "bytes " + first + "-" + last + "/" + content.Length);
            WriteBytes(response, 206, "application/octet-stream", content.Skip((int)first).Take((int)(last - first + 1)).ToArray());
        }

        private static readonly Dictionary<string, string[]> s_exportTypes = new Dictionary<string, string[]>
        {
            { "application/vnd.google-apps.document", new[] { "application/vnd.openxmlformats-officedocument.wordprocessingml.document", "application/pdf", "text/plain" } },
            { "application/vnd.google-apps.spreadsheet", new[] { "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "application/pdf" } },
            { "application/vnd.google-apps.presentation", new[] { "application/vnd.openxmlformats-officedocument.presentationml.presentation", "application/pdf" } },
            { "application/vnd.google-apps.drawing", new[] { "image/jpeg", "application/pdf" } },
            { "application/vnd.google-apps.script", new[] { "application/vnd.google-apps.script+json" } },
        };

        private static readonly Dictionary<string, string> s_editorPaths = new Dictionary<string, string>
        {
            { "application/vnd.google-apps.document", "document" },
            { "application/vnd.google-apps.spreadsheet", "spreadsheets" },
            { "application/vnd.google-apps.presentation", "presentation" },
            { "application/vnd.google-apps.form", "forms" },
            { "application/vnd.google-apps.drawing", "drawings" },
        };

        public JObject ToJson(DriveItem item)
        {
            string selfLink = DriveApiUrl + "files/" + item.Id;
            string editor;
            var json = new JObject
            {
                ["kind"] = "drive#file",
                ["id"] = item.Id,
                ["etag"] = "\"" + item.Id + "/" + item.Version + "\"",
                ["title"] = item.Title,
                ["mimeType"] = item.MimeType,
                ["labels"] = new JObject { ["starred"] = item.Starred, ["trashed"] = item.Trashed },
                ["explicitlyTrashed"] = item.ExplicitlyTrashed,
                ["parents"] = new JArray(item.Parents.Select(p => new JObject { ["id"] = p, ["isRoot"] = p == DriveStore.RootId })),
                ["ownedByMe"] = Store.OwnedByMe(item),
                ["ownerNames"] = new JArray(item.Owner),
                ["editable"] = Store.Editable(item),
                ["modifiedDate"] = item.ModifiedDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["selfLink"] = selfLink,
                ["alternateLink"] = s_editorPaths.TryGetValue(item.MimeType, out editor)
                    ? "https://docs.google.com/" + editor + "/d/" + item.Id + "/edit"
                    : item.IsFolder ? "https://drive.google.com/drive/folders/" + item.Id : "https://drive.google.com/file/d/" + item.Id + "/view"
            };
            if (item.SharedWithMeDate != null)
            {
                json["sharedWithMeDate"] = item.SharedWithMeDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            }
            string[] exportTypes;
            if (s_exportTypes.TryGetValue(item.MimeType, out exportTypes))
            {
                json["exportLinks"] = new JObject(exportTypes.Select(t => new JProperty(t, selfLink + "/export?mimeType=" + Uri.EscapeDataString(t))));
            }
            else if (!item.IsGoogleType)
            {
                json["downloadUrl"] = selfLink + "?alt=media";
                json["fileSize"] = item.Content.Length.ToString();
            }
            return json;
        }

        private static void WriteJson(HttpListenerResponse response, int status, JToken json)
        {
            WriteBytes(response, status, "application/json; charset=UTF-8", Encoding.UTF8.GetBytes(json.ToString(Formatting.None)));
        }

        private static void WriteBytes(HttpListenerResponse response, int status, string contentType, byte[] data)
        {
            response.StatusCode = status;
            if (contentType != null)
            {
                response.ContentType = contentType;
            }
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }
    }
}
