/*
 * Declares the two WCF service contracts through which clients submit documents as jobs, query and
 * enumerate those jobs, fetch their results and manage processing profiles and PDF export
 * settings. IWSTService is exposed over HTTP through WebInvoke: each operation's URI path is its
 * own name, every argument except an uploaded body is bound from the query string, and most
 * replies are JSON. PUT is used exactly for the operations that take a Stream body, and every
 * other operation is a GET. IWSTService2 offers most of the same operations as ordinary operation
 * contracts, with byte arrays in place of streams and a JobEnumFilter object in place of the query
 * arguments of EnumJobs. Job-level calls identify a job by its jobID string.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

namespace WebService.Core
{
    /// <summary>
    /// UriTemplate binds each {name} in the query string to the method parameter with that name,
    /// and the Stream parameter carries the request body. With WebMessageBodyStyle.Wrapped, a JSON
    /// reply is wrapped in an object with one member named after the operation plus Result, for
    /// example {"GetStatusResult":3}.
    /// </summary>
    [ServiceContract]
    public interface IWSTService
    {
        /// <summary>
        /// This is the smallest upload. Only ext comes from the query and the document bytes come
        /// from the PUT body. The numbered variants add settingsName, maxPage, outExts, label,
        /// priority, returnPDF or gfiName as further query arguments.
        /// </summary>
        [OperationContract(IsOneWay = false)]     
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJob?ext={ext}")]
        JobResult UploadJob(string ext, Stream stm);

        /// <summary>
        /// userName and password are both bound from the query string of a GET, so they form part
        /// of the request URI.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/Auth?userName={userName}&password={password}")]
        string Auth(string userName, string password);

        /// <summary>
        /// maxPage is bound as an int. A query value that does not parse as an integer is rejected
        /// by WCF's query-string conversion before the operation body runs.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx?ext={ext}&settingsName={settingsName}&maxPage={maxPage}")]
        JobResult UploadJobEx(string ext, string settingsName, int maxPage, Stream stm);

        /// <summary>
        /// outExts arrives as one query string value, so any list it carries has to be encoded
        /// inside that single value.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx2?ext={ext}&settingsName={settingsName}&maxPage={maxPage}&outExts={outExts}")]
        JobResult UploadJobEx2(string ext, string settingsName, int maxPage, string outExts, Stream stm);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx3?ext={ext}&settingsName={settingsName}&maxPage={maxPage}&outExts={outExts}&label={label}")]
        JobResult UploadJobEx3(string ext, string settingsName, int maxPage, string outExts, string label, Stream stm);

        /// <summary>
        /// UploadJobEx4 takes exactly the arguments of UploadJobEx3, under an identical template
        /// apart from its path. A client chooses between the two by path alone.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx4?ext={ext}&settingsName={settingsName}&maxPage={maxPage}&outExts={outExts}&label={label}")]
        JobResult UploadJobEx4(string ext, string settingsName, int maxPage, string outExts, string label, Stream stm);

        /// <summary>
        /// Has the same arguments as UploadJobEx3, plus an int priority taken from the query.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx5?ext={ext}&settingsName={settingsName}&maxPage={maxPage}&outExts={outExts}&label={label}&priority={priority}")]
        JobResult UploadJobEx5(string ext, string settingsName, int maxPage, string outExts, string label, int priority, Stream stm);

        /// <summary>
        /// returnPDF is bound as a bool, so the query value must parse as true or false. Unlike
        /// UploadJobEx5 and UploadJobEx8, this variant has no priority argument.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx7?ext={ext}&settingsName={settingsName}&maxPage={maxPage}&outExts={outExts}&label={label}&returnPDF={returnPDF}")]
        JobResult UploadJobEx7(string ext, string settingsName, int maxPage, string outExts, string label, bool returnPDF, Stream stm);
        
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetNrOfPages?jobID={jobID}")]
        int GetNrOfPages(string jobID);
             
        /// <summary>
        /// The status comes back as a plain int rather than an enum, so a JSON client receives a
        /// bare number inside the wrapper object.
        /// </summary>
        [OperationContract(IsOneWay = false)]    
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetStatus?jobID={jobID}")]
        int GetStatus(string jobID);

        [OperationContract(IsOneWay = false)]      
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetJob?jobID={jobID}")]
        JobResult GetJob(string jobID);

        /// <summary>
        /// GetOwnJobs and GetAllJobs have the same shape: an int status from the query and a
        /// JobResult array as the reply. They differ only in path.
        /// </summary>
        [OperationContract(IsOneWay = false)]      
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetOwnJobs?status={status}")]
        JobResult[] GetOwnJobs(int status);

        [OperationContract(IsOneWay = false)]    
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetAllJobs?status={status}")]
        JobResult[] GetAllJobs(int status);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetResultCount?jobID={jobID}")]
        int GetResultCount(string jobID);

        /// <summary>
        /// In GetResultExt, GetResultMimeType, GetResult and GetResultEx, index is an int from the
        /// query that picks one result of the given job.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetResultExt?jobID={jobID}&index={index}")]
        string GetResultExt(string jobID, int index);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetResultMimeType?jobID={jobID}&index={index}")]
        string GetResultMimeType(string jobID, int index);
        
       /// <summary>
       /// The byte[] is serialized into the JSON reply, and DataContractJsonSerializer writes it as
       /// an array of numbers, one per byte. GetResultEx takes the same three arguments but returns
       /// a Stream instead.
       /// </summary>
       [OperationContract(IsOneWay = false)]
       [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,  Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetResult?jobID={jobID}&index={index}&removeFile={removeFile}")]
       byte[] GetResult(string jobID, int index, bool removeFile);

       /// <summary>
       /// Takes a label string where GetResult takes an int index. removeFile is again a bool from
       /// the query.
       /// </summary>
       [OperationContract(IsOneWay = false)]
       [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetResultByLabel?jobID={jobID}&label={label}&removeFile={removeFile}")]
       byte[] GetResultByLabel(string jobID, string label, bool removeFile);

       /// <summary>
       /// RemoveJob, CancelJob, DeleteAllJobs, DeleteJobs, DeleteProfile and
       /// DeletePdfExportSettings are all mapped to GET. Each is invoked with a plain URI and takes
       /// arguments only from the query string.
       /// </summary>
       [OperationContract(IsOneWay = false)]
       [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/RemoveJob?jobID={jobID}")]
       void RemoveJob(string jobID);

        /// <summary>
        /// The return type is Stream, so WCF writes the stream's bytes as the raw response body
        /// instead of serializing them into a JSON wrapper. No ResponseFormat is set.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetResultEx?jobID={jobID}&index={index}&removeFile={removeFile}")]
        Stream GetResultEx(string jobID, int index, bool removeFile);

        /// <summary>
        /// Same as GetResultEx, but takes a label string in place of the int index.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetResultExByLabel?jobID={jobID}&label={label}&removeFile={removeFile}")]
        Stream GetResultExByLabel(string jobID, string label, bool removeFile);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetSettingsCollection")]
        EngineSettings[] GetSettingsCollection();

        /// <summary>
        /// GetAvailablePages, GetNrOfPagesInQueue, GetNrOfDocumentsInQueue and GetAvgSecPerPage
        /// take no arguments and each return a single int.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetAvailablePages")]
        int GetAvailablePages();

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetNrOfPagesInQueue")]
        int GetNrOfPagesInQueue();

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetNrOfDocumentsInQueue")]
        int GetNrOfDocumentsInQueue();

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetAvgSecPerPage")]
        int GetAvgSecPerPage();

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/CancelJob?jobID={jobID}")]
        string CancelJob(string jobID);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetServerVersion")]
        string GetServerVersion();

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/GetServerHash")]
        int GetServerHash();

        /// <summary>
        /// Takes no arguments, so a single GET to /DeleteAllJobs triggers the whole operation. The
        /// reply is an int.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/DeleteAllJobs")]
        int DeleteAllJobs();

        /// <summary>
        /// All seven filter values are bound from the query. The query key for the processed range
        /// is spelled processeedFromTo and maps to the processedFromTo parameter, so clients must
        /// send that exact key, and changing either spelling breaks the binding. createdFromTo,
        /// processedFromTo and sortColumns are single strings whose inner format this contract does
        /// not fix.
        /// </summary>
        [OperationContract(IsOneWay = false)]     
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/EnumJobs?pageSize={pageSize}&label={label}&userName={userName}&status={status}&createdFromTo={createdFromTo}&processeedFromTo={processedFromTo}&sortColumns={sortColumns}")]  
        JobEnum EnumJobs(int pageSize, string label, string userName, int status, string createdFromTo, string processedFromTo, string sortColumns);

        /// <summary>
        /// Returns one page as JobResult[]. Both enumID and pageIndex are ints from the query.
        /// </summary>
        [OperationContract(IsOneWay = false)]      
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/EnumJobsGetPage?enumID={enumID}&pageIndex={pageIndex}")]      
        JobResult[] EnumJobsGetPage(int enumID, int pageIndex);

        /// <summary>
        /// days is an int from the query, and the reply is an int.
        /// </summary>
        [OperationContract(IsOneWay = false)]      
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/DeleteJobs?days={days}")]
        int DeleteJobs(int days);

        /// <summary>
        /// The template has no variables, so the PUT body stream is this upload's only input. No
        /// extension, settings name or label travels in the query.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx6")]
        JobResult UploadJobEx6(Stream stm);

        /// <summary>
        /// The profile operations form a set. EnumProfiles returns a string array, DownloadProfile
        /// returns a raw Stream, UploadProfile takes the PUT body as a Stream and returns nothing,
        /// and DeleteProfile returns a bool. The last three take profileName from the query.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/EnumProfiles")]
        string[] EnumProfiles();

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/DownloadProfile?profileName={profileName}")]
        Stream DownloadProfile(string profileName);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadProfile?profileName={profileName}")]
        void UploadProfile(string profileName, Stream stm);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/DeleteProfile?profileName={profileName}")]
        bool DeleteProfile(string profileName);

        /// <summary>
        /// The PDF export settings operations mirror the profile operations, with the same
        /// parameter names and return types.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/EnumPdfExportSettings")]
        string[] EnumPdfExportSettings();

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/DownloadPdfExportSettings?profileName={profileName}")]
        Stream DownloadPdfExportSettings(string profileName);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadPdfExportSettings?profileName={profileName}")]
        void UploadPdfExportSettings(string profileName, Stream stm);

        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, Method = "GET", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/DeletePdfExportSettings?profileName={profileName}")]
        bool DeletePdfExportSettings(string profileName);

        /// <summary>
        /// This is the widest upload: the arguments of UploadJobEx5 plus gfiName. gfiName sits
        /// between settingsName and maxPage in both the parameter list and the template.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "PUT", BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "/UploadJobEx8?ext={ext}&settingsName={settingsName}&gfiName={gfiName}&maxPage={maxPage}&outExts={outExts}&label={label}&priority={priority}")]
        JobResult UploadJobEx8(string ext, string settingsName, string gfiName, int maxPage, string outExts, string label, int priority, Stream stm);
    }

   
    /// <summary>
    /// These operations carry no WebInvoke, so the binding configured by the host decides how they
    /// are called, and every argument travels in the message body. WCF requires unique operation
    /// names within a contract, so the numbered variants cannot share one overloaded name without
    /// an explicit Name. This contract has no counterpart to UploadJobEx6, GetResultEx or
    /// GetResultExByLabel.
    /// </summary>
    [ServiceContract]
    public interface IWSTService2
    {
        /// <summary>
        /// The document arrives as a byte[] in the message instead of a streamed body.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        JobResult UploadJob(string ext, byte[] data);       

        [OperationContract(IsOneWay = false)]
        string Auth(string userName, string password);
       
        [OperationContract(IsOneWay = false)]
        JobResult UploadJobEx(string ext, string settingsName, int maxPage, byte[] data);

        [OperationContract(IsOneWay = false)]
        JobResult UploadJobEx2(string ext, string settingsName, int maxPage, string outExts, byte[] data);

        [OperationContract(IsOneWay = false)]
        JobResult UploadJobEx3(string ext, string settingsName, int maxPage, string outExts, string label, byte[] data);
        
        [OperationContract(IsOneWay = false)]
        JobResult UploadJobEx4(string ext, string settingsName, int maxPage, string outExts, string label, byte[] data);

        [OperationContract(IsOneWay = false)]
        JobResult UploadJobEx5(string ext, string settingsName, int maxPage, string outExts, string label, int priority, byte[] data);

        [OperationContract(IsOneWay = false)]
        JobResult UploadJobEx7(string ext, string settingsName, int maxPage, string outExts, string label, bool returnPDF, byte[] data);
             
        [OperationContract(IsOneWay = false)]
        int GetNrOfPages(string jobID);
             
        [OperationContract(IsOneWay = false)]        
        int GetStatus(string jobID);

        [OperationContract(IsOneWay = false)]        
        JobResult GetJob(string jobID);

        [OperationContract(IsOneWay = false)]
        JobResult[] GetOwnJobs(int status);

        [OperationContract(IsOneWay = false)]
        JobResult[] GetAllJobs(int status);

        [OperationContract(IsOneWay = false)]
        int GetResultCount(string jobID);

        [OperationContract(IsOneWay = false)]
        string GetResultExt(string jobID, int index);

        [OperationContract(IsOneWay = false)]
        string GetResultMimeType(string jobID, int index);       
 
       /// <summary>
       /// Takes the same arguments as IWSTService.GetResult but under the operation name
       /// DownloadResult, so clients of the two contracts call different names.
       /// </summary>
       [OperationContract(IsOneWay = false)]
       byte[] DownloadResult (string jobID, int index, bool removeFile);

       /// <summary>
       /// Takes the same arguments as IWSTService.GetResultByLabel, under the name
       /// DownloadResultByLabel.
       /// </summary>
       [OperationContract(IsOneWay = false)]
       byte[] DownloadResultByLabel(string jobID, string label, bool removeFile);

       [OperationContract(IsOneWay = false)]
       void RemoveJob(string jobID);

        [OperationContract(IsOneWay = false)]
        EngineSettings[] GetSettingsCollection();

        [OperationContract(IsOneWay = false)]
        int GetAvailablePages();

        [OperationContract(IsOneWay = false)]
        int GetNrOfPagesInQueue();

        [OperationContract(IsOneWay = false)]
        int GetNrOfDocumentsInQueue();

        [OperationContract(IsOneWay = false)]
        int GetAvgSecPerPage();

         [OperationContract(IsOneWay = false)]
        string CancelJob(string jobID);

         [OperationContract(IsOneWay = false)]
        string GetServerVersion();

         [OperationContract(IsOneWay = false)]
         int GetServerHash();

        [OperationContract(IsOneWay = false)]
        int DeleteAllJobs();

        /// <summary>
        /// The JobEnumFilter object replaces the seven separate query arguments of
        /// IWSTService.EnumJobs, so the processeedFromTo query key plays no part here.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        JobEnum EnumJobs(JobEnumFilter filter);

        [OperationContract(IsOneWay = false)]
        JobResult[] EnumJobsGetPage(int enumID, int pageIndex);

        [OperationContract(IsOneWay = false)]
        int DeleteJobs(int days);

        [OperationContract(IsOneWay = false)]
        string[] EnumProfiles();

        /// <summary>
        /// Profiles and PDF export settings travel as byte[] in this contract, where IWSTService
        /// uses Stream.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        byte[] DownloadProfile(string profileName);

        [OperationContract(IsOneWay = false)]
        void UploadProfile(string profileName, byte[] data);

        [OperationContract(IsOneWay = false)]
        bool DeleteProfile(string profileName);

        [OperationContract(IsOneWay = false)]
        string[] EnumPdfExportSettings();

        [OperationContract(IsOneWay = false)]
        byte[] DownloadPdfExportSettings(string profileName);

        [OperationContract(IsOneWay = false)]
        void UploadPdfExportSettings(string profileName, byte[] data);

        [OperationContract(IsOneWay = false)]
        bool DeletePdfExportSettings(string profileName);

        /// <summary>
        /// Same argument order as IWSTService.UploadJobEx8, with the document passed as byte[] data
        /// in place of the stream.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        JobResult UploadJobEx8(string ext, string settingsName, string gfiName, int maxPage, string outExts, string label, int priority, byte[] data);
    }
}
