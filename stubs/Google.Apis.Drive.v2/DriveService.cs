// Stand-in for the Google Drive v2 client library (Google.Apis.Drive.v2), which no registry here serves.
// Only the members that the program calls are here. They are built on the real Google.Apis core:
// requests go through ClientServiceRequest and ResumableUpload, so the credential, JSON, uploads and
// errors are the real library's work. The service talks to the address in DRIVE_API_URL.
using System;
using System.Collections.Generic;
using System.IO;
using Google.Apis.Discovery;
using Google.Apis.Drive.v2.Data;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Drive.v2
{
    public class DriveService : BaseClientService
    {
        public static class Scope
        {
            public const string Drive = "https://www.googleapis.com/auth/drive";
        }

        private static readonly string s_baseUri = Environment.GetEnvironmentVariable("DRIVE_API_URL") ?? "https://www.googleapis.com/drive/v2/";

        public DriveService(Initializer initializer) : base(initializer)
        {
            Files = new FilesResource(this);
            Parents = new ParentsResource(this);
            About = new AboutResource(this);
        }

        public FilesResource Files { get; private set; }
        public ParentsResource Parents { get; private set; }
        public AboutResource About { get; private set; }

        public override string Name { get { return "drive"; } }
        public override string BaseUri { get { return s_baseUri; } }
        public override string BasePath { get { return new Uri(s_baseUri).AbsolutePath.TrimStart('/'); } }
        public override IList<string> Features { get { return new string[0]; } }
    }

    /// <summary>A Drive v2 request: its method, REST path, HTTP verb, body and parameters.</summary>
    public class DriveRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        private readonly string m_methodName, m_restPath, m_httpMethod;
        private readonly object m_body;

        public DriveRequest(IClientService service, string methodName, string httpMethod, string restPath, object body = null)
            : base(service)
        {
            m_methodName = methodName;
            m_httpMethod = httpMethod;
            m_restPath = restPath;
            m_body = body;
            InitParameters();
        }

        [RequestParameter("fileId", RequestParameterType.Path)]
        public virtual string FileId { get; set; }

        [RequestParameter("parentId", RequestParameterType.Path)]
        public virtual string ParentId { get; set; }

        public override string MethodName { get { return m_methodName; } }
        public override string HttpMethod { get { return m_httpMethod; } }
        public override string RestPath { get { return m_restPath; } }
        protected override object GetBody() { return m_body; }

        protected override void InitParameters()
        {
            base.InitParameters();
            foreach (string name in new[] { "fileId", "parentId" })
            {
                RequestParameters[name] = new Parameter { Name = name, IsRequired = false, ParameterType = "path" };
            }
        }
    }

    public class FilesResource
    {
        private readonly IClientService m_service;

        public FilesResource(IClientService service)
        {
            m_service = service;
        }

        public class ListRequest : DriveRequest<FileList>
        {
            public ListRequest(IClientService service) : base(service, "list", "GET", "files") { }

            [RequestParameter("maxResults", RequestParameterType.Query)]
            public virtual int? MaxResults { get; set; }
            [RequestParameter("q", RequestParameterType.Query)]
            public virtual string Q { get; set; }
            [RequestParameter("orderBy", RequestParameterType.Query)]
            public virtual string OrderBy { get; set; }
            [RequestParameter("pageToken", RequestParameterType.Query)]
            public virtual string PageToken { get; set; }
            [RequestParameter("fields", RequestParameterType.Query)]
            public virtual string Fields { get; set; }

            protected override void InitParameters()
            {
                base.InitParameters();
                foreach (string name in new[] { "maxResults", "q", "orderBy", "pageToken", "fields" })
                {
                    RequestParameters[name] = new Parameter { Name = name, IsRequired = false, ParameterType = "query" };
                }
            }
        }

        /// <summary>A resumable media upload of a file's content with its metadata.</summary>
        public class InsertMediaUpload : Google.Apis.Upload.ResumableUpload<Data.File, Data.File>
        {
            public InsertMediaUpload(IClientService service, Data.File body, Stream stream, string contentType)
                : base(service, "/upload/" + service.BasePath + "files", "POST", stream, contentType)
            {
                Body = body;
            }
        }

        public class UpdateMediaUpload : Google.Apis.Upload.ResumableUpload<Data.File, Data.File>
        {
            public UpdateMediaUpload(IClientService service, Data.File body, string fileId, Stream stream, string contentType)
                : base(service, "/upload/" + service.BasePath + "files/{fileId}", "PUT", stream, contentType)
            {
                Body = body;
                FileId = fileId;
            }

            [RequestParameter("fileId", RequestParameterType.Path)]
            public virtual string FileId { get; set; }
        }

        public virtual ListRequest List()
        {
            return new ListRequest(m_service);
        }

        public virtual DriveRequest<Data.File> Get(string fileId)
        {
            return new DriveRequest<Data.File>(m_service, "get", "GET", "files/{fileId}") { FileId = fileId };
        }

        public virtual DriveRequest<Data.File> Insert(Data.File body)
        {
            return new DriveRequest<Data.File>(m_service, "insert", "POST", "files", body);
        }

        public virtual InsertMediaUpload Insert(Data.File body, Stream stream, string contentType)
        {
            return new InsertMediaUpload(m_service, body, stream, contentType);
        }

        public virtual DriveRequest<Data.File> Update(Data.File body, string fileId)
        {
            return new DriveRequest<Data.File>(m_service, "update", "PUT", "files/{fileId}", body) { FileId = fileId };
        }

        public virtual UpdateMediaUpload Update(Data.File body, string fileId, Stream stream, string contentType)
        {
            return new UpdateMediaUpload(m_service, body, fileId, stream, contentType);
        }

        public virtual DriveRequest<Data.File> Trash(string fileId)
        {
            return new DriveRequest<Data.File>(m_service, "trash", "POST", "files/{fileId}/trash") { FileId = fileId };
        }

        public virtual DriveRequest<Data.File> Untrash(string fileId)
        {
            return new DriveRequest<Data.File>(m_service, "untrash", "POST", "files/{fileId}/untrash") { FileId = fileId };
        }

        public virtual DriveRequest<string> Delete(string fileId)
        {
            return new DriveRequest<string>(m_service, "delete", "DELETE", "files/{fileId}") { FileId = fileId };
        }

        public virtual DriveRequest<Data.File> Copy(Data.File body, string fileId)
        {
            return new DriveRequest<Data.File>(m_service, "copy", "POST", "files/{fileId}/copy", body) { FileId = fileId };
        }
    }

    public class ParentsResource
    {
        private readonly IClientService m_service;

        public ParentsResource(IClientService service)
        {
            m_service = service;
        }

        public virtual DriveRequest<ParentReference> Insert(ParentReference body, string fileId)
        {
            return new DriveRequest<ParentReference>(m_service, "insert", "POST", "files/{fileId}/parents", body) { FileId = fileId };
        }

        public virtual DriveRequest<string> Delete(string fileId, string parentId)
        {
            return new DriveRequest<string>(m_service, "delete", "DELETE", "files/{fileId}/parents/{parentId}") { FileId = fileId, ParentId = parentId };
        }
    }

    public class AboutResource
    {
        private readonly IClientService m_service;

        public AboutResource(IClientService service)
        {
            m_service = service;
        }

        public virtual DriveRequest<Data.About> Get()
        {
            return new DriveRequest<Data.About>(m_service, "get", "GET", "about");
        }
    }
}
