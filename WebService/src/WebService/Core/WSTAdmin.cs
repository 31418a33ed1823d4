/*
 * Declares the WCF contracts of an administration service that starts and stops its processing,
 * manages named profiles and manages users with integer rights. IWSTAdmin maps each of its twelve
 * operations to an HTTP verb and a URI template with JSON requests and responses, so it can serve
 * a REST endpoint. IWSTAdmin2 declares the same twelve operations with identical signatures but no
 * web attributes. Because the signatures match, one class can implement both and serve either
 * endpoint from the same methods. DateRangeType is a separate enumeration of date fields.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Description;
using Microsoft.Win32;

namespace WebService.Core
{
    /// <summary>
    /// None is declared first and so has value 0, which is the value any uninitialized field of
    /// this type holds.
    /// </summary>
    enum DateRangeType
    {
        None,
        DateCreated,
        DateProcessingStarted,
        DateProcessingFinished
    }

    [ServiceContract]
    public interface IWSTAdmin
    {
        /// <summary>
        /// With a wrapped body style and a JSON response, the return value sits inside an object
        /// keyed by the operation name plus Result, for example {"IsStartedResult":true}. IsOneWay
        /// false makes the caller wait for that reply, which is an empty response for the void
        /// operations below.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "GET",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/IsStarted"))]
        [OperationContract(IsOneWay = false)]
        bool IsStarted();

        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Wrapped,
                   UriTemplate = ("/Start"))]
        [OperationContract(IsOneWay = false)]
        void Start();

        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Wrapped,
                   UriTemplate = ("/Stop"))]
        [OperationContract(IsOneWay = false)]
        void Stop();

        /// <summary>
        /// profileName is bound from the query string, so the client must percent-encode any
        /// reserved URL characters in the name.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "GET",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/DownloadProfile?profileName={profileName}"))]
        [OperationContract(IsOneWay = false)]
        string DownloadProfile(string profileName);

        /// <summary>
        /// Both the name and the entire profile content travel in the query string even though the
        /// verb is PUT. The content must therefore be percent-encoded and fit within URL length
        /// limits.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                    ResponseFormat = WebMessageFormat.Json,
                    Method = "PUT",
                    BodyStyle = WebMessageBodyStyle.Wrapped,
                    UriTemplate = ("/UploadProfile?profileName={profileName}&content={content}"))]
        [OperationContract(IsOneWay = false)]
        bool UploadProfile(string profileName, string content);

        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "GET",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/DeleteProfile?profileName={profileName}"))]
        [OperationContract(IsOneWay = false)]
        bool DeleteProfile(string profileName);

        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "GET",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/GetProfiles"))]
        [OperationContract(IsOneWay = false)]
        EngineSettings[] GetProfiles();

        /// <summary>
        /// The query key is right, not rights, yet it binds to the rights parameter. password is
        /// not in the template, so WCF reads it from the wrapped JSON body as a member named
        /// password.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "POST",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/AddUser?userName={userName}&right={rights}"))]
        [OperationContract(IsOneWay = false)]
        bool AddUser(string userName, string password, int rights);

        /// <summary>
        /// newPassword is absent from the template and arrives in the POST body as a JSON member of
        /// that name.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "POST",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/ChangeUserPassword?userName={userName}"))]
        [OperationContract(IsOneWay = false)]
        bool ChangeUserPassword(string userName, string newPassword);

        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "GET",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/DeleteUser?userName={userName}"))]
        [OperationContract(IsOneWay = false)]
        bool DeleteUser(string userName);

        /// <summary>
        /// rights must parse as an int from the query string, and a non-numeric value fails before
        /// the method runs.
        /// </summary>
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "GET",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/ModifyUserRights?userName={userName}&rights={rights}"))]
        [OperationContract(IsOneWay = false)]
        bool ModifyUserRights(string userName, int rights);

        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  Method = "GET",
                  BodyStyle = WebMessageBodyStyle.Wrapped,
                  UriTemplate = ("/GetUsers"))]
        [OperationContract(IsOneWay = false)]
        WebServiceUser[] GetUsers();

    }

    /// <summary>
    /// Without WebInvoke or WebGet attributes, these operations follow the binding's default
    /// mapping, which suits SOAP endpoints. Any signature change here must also be made in
    /// IWSTAdmin so one implementing class can still satisfy both contracts.
    /// </summary>
    [ServiceContract]
    public interface IWSTAdmin2
    {
        [OperationContract]
        bool IsStarted();

        [OperationContract]
        void Start();

        [OperationContract]
        void Stop();

        [OperationContract]
        string DownloadProfile(string profileName);

        [OperationContract]
        bool UploadProfile(string profileName, string content);

        [OperationContract]
        bool DeleteProfile(string profileName);

        [OperationContract]
        EngineSettings[] GetProfiles();

        [OperationContract]
        bool AddUser(string userName, string password, int rights);

        [OperationContract]
        bool ChangeUserPassword(string userName, string newPassword);

        [OperationContract]
        bool DeleteUser(string userName);

        [OperationContract]
        bool ModifyUserRights(string userName, int rights);

        [OperationContract]
        WebServiceUser[] GetUsers();

    }
}
