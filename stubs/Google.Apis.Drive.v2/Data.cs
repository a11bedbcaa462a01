// Stand-in for the data classes of the Google Drive v2 client library (Google.Apis.Drive.v2.Data), which no
// registry here serves: only the members that the program reads or writes, with their Drive v2 JSON names.
using System;
using System.Collections.Generic;
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.Drive.v2.Data
{
    public class File : IDirectResponseSchema
    {
        [JsonProperty("id")] public virtual string Id { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
        [JsonProperty("title")] public virtual string Title { get; set; }
        [JsonProperty("mimeType")] public virtual string MimeType { get; set; }
        [JsonProperty("labels")] public virtual LabelsData Labels { get; set; }
        [JsonProperty("parents")] public virtual IList<ParentReference> Parents { get; set; }
        [JsonProperty("ownedByMe")] public virtual bool? OwnedByMe { get; set; }
        [JsonProperty("ownerNames")] public virtual IList<string> OwnerNames { get; set; }
        [JsonProperty("editable")] public virtual bool? Editable { get; set; }
        [JsonProperty("fileSize")] public virtual long? FileSize { get; set; }
        [JsonProperty("modifiedDate")] public virtual DateTime? ModifiedDate { get; set; }
        [JsonProperty("selfLink")] public virtual string SelfLink { get; set; }
        [JsonProperty("alternateLink")] public virtual string AlternateLink { get; set; }
        [JsonProperty("downloadUrl")] public virtual string DownloadUrl { get; set; }
        [JsonProperty("exportLinks")] public virtual IDictionary<string, string> ExportLinks { get; set; }

        public class LabelsData
        {
            [JsonProperty("starred")] public virtual bool? Starred { get; set; }
            [JsonProperty("trashed")] public virtual bool? Trashed { get; set; }
        }
    }

    public class FileList : IDirectResponseSchema
    {
        [JsonProperty("items")] public virtual IList<File> Items { get; set; }
        [JsonProperty("nextPageToken")] public virtual string NextPageToken { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }

    public class ParentReference : IDirectResponseSchema
    {
        [JsonProperty("id")] public virtual string Id { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }

    public class About : IDirectResponseSchema
    {
        [JsonProperty("user")] public virtual User User { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }

    public class User
    {
        [JsonProperty("emailAddress")] public virtual string EmailAddress { get; set; }
    }
}
