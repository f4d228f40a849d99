/*
 * Message contract that carries a list of ClassModel as a protobuf-serialized body stream, with
 * file identity and sync key as headers. FromClasses serializes into a memory stream and rewinds
 * it. GetClasses deserializes the body and disposes the stream, so the body can be read by one
 * call only. The static constructor runs Bootstrap.Init before the type is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using ProtoBuf;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.Quickbooks.Models;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
  [MessageContract]
  public class ClassLinkStream
  {
    static ClassLinkStream() => Bootstrap.Init();

    [MessageHeader]
    public string Filename { get; set; }

    [MessageHeader]
    public int FileId { get; set; }

    [MessageHeader]
    public Guid FileGuid { get; set; }

    [MessageHeader]
    public string SyncKey { get; set; }

    [MessageBodyMember]
    public Stream DataStream { get; set; }

    public IList<ClassModel> GetClasses()
    {
      try
      {
        // A null stream yields an empty array rather than null. The finally block disposes the
        // stream whether deserialization succeeds or throws.
        return this.DataStream != null ? Serializer.Deserialize<IList<ClassModel>>(this.DataStream) : new ClassModel[0];
      }
      finally
      {
        if (this.DataStream != null)
          this.DataStream.Dispose();
      }
    }

    public static ClassLinkStream FromClasses(
      IList<ClassModel> classModels,
      FileIdModel containerFileId,
      string filename)
    {
      MemoryStream memoryStream = new MemoryStream();
      Serializer.Serialize<IList<ClassModel>>(memoryStream, classModels);
      // Rewinding is required because serialization leaves the position at the end, and a reader
      // starting there would see no data.
      memoryStream.Seek(0L, SeekOrigin.Begin);
      return new ClassLinkStream()
      {
        DataStream = memoryStream,
        FileId = containerFileId.Id,
        FileGuid = containerFileId.Guid,
        SyncKey = containerFileId.SyncKey,
        Filename = filename
      };
    }
  }
}
