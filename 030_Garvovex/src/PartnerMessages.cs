// Request and response messages of the partner API operations that Soap declares and no other file
// holds, in the form of the generated messages beside them; members only where the connector uses them.
using System.CodeDom.Compiler;
using System.ServiceModel;

[MessageContract(WrapperName = "changeOwnPassword", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class changeOwnPasswordRequest { }

[MessageContract(WrapperName = "changeOwnPasswordResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class changeOwnPasswordResponse { }

[MessageContract(WrapperName = "convertLead", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class convertLeadRequest { }

[MessageContract(WrapperName = "convertLeadResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class convertLeadResponse { }

[MessageContract(WrapperName = "create", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class createRequest { }

[MessageContract(WrapperName = "createResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class createResponse { }

[MessageContract(WrapperName = "delete", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class deleteRequest { }

[MessageContract(WrapperName = "deleteResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class deleteResponse { }

[MessageContract(WrapperName = "describeAllTabs", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeAllTabsRequest { }

[MessageContract(WrapperName = "describeAllTabsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeAllTabsResponse { }

[MessageContract(WrapperName = "describeApprovalLayout", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeApprovalLayoutRequest { }

[MessageContract(WrapperName = "describeApprovalLayoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeApprovalLayoutResponse { }

[MessageContract(WrapperName = "describeCompactLayouts", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeCompactLayoutsRequest { }

[MessageContract(WrapperName = "describeCompactLayoutsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeCompactLayoutsResponse { }

[MessageContract(WrapperName = "describePathAssistants", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describePathAssistantsRequest { }

[MessageContract(WrapperName = "describePathAssistantsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describePathAssistantsResponse { }

[MessageContract(WrapperName = "describePrimaryCompactLayouts", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describePrimaryCompactLayoutsRequest { }

[MessageContract(WrapperName = "describePrimaryCompactLayoutsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describePrimaryCompactLayoutsResponse { }

[MessageContract(WrapperName = "describeSObjectListViews", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSObjectListViewsRequest { }

[MessageContract(WrapperName = "describeSObjectListViewsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSObjectListViewsResponse { }

[MessageContract(WrapperName = "describeSObject", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSObjectRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public string sObjectType;
}

[MessageContract(WrapperName = "describeSearchLayouts", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSearchLayoutsRequest { }

[MessageContract(WrapperName = "describeSearchLayoutsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSearchLayoutsResponse { }

[MessageContract(WrapperName = "describeSearchScopeOrder", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSearchScopeOrderRequest { }

[MessageContract(WrapperName = "describeSearchScopeOrderResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSearchScopeOrderResponse { }

[MessageContract(WrapperName = "describeSearchableEntities", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSearchableEntitiesRequest { }

[MessageContract(WrapperName = "describeSearchableEntitiesResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSearchableEntitiesResponse { }

[MessageContract(WrapperName = "describeSoftphoneLayoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSoftphoneLayoutResponse { }

[MessageContract(WrapperName = "describeSoqlListViews", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSoqlListViewsRequest { }

[MessageContract(WrapperName = "describeSoqlListViewsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeSoqlListViewsResponse { }

[MessageContract(WrapperName = "describeTabs", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeTabsRequest { }

[MessageContract(WrapperName = "describeTabsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class describeTabsResponse { }

[MessageContract(WrapperName = "emptyRecycleBin", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class emptyRecycleBinRequest { }

[MessageContract(WrapperName = "emptyRecycleBinResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class emptyRecycleBinResponse { }

[MessageContract(WrapperName = "executeListView", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class executeListViewRequest1 { }

[MessageContract(WrapperName = "executeListViewResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class executeListViewResponse { }

[MessageContract(WrapperName = "getDeleted", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class getDeletedRequest { }

[MessageContract(WrapperName = "getDeletedResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class getDeletedResponse { }

[MessageContract(WrapperName = "getServerTimestamp", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class getServerTimestampRequest { }

[MessageContract(WrapperName = "getServerTimestampResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class getServerTimestampResponse { }

[MessageContract(WrapperName = "getUpdated", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class getUpdatedRequest { }

[MessageContract(WrapperName = "getUpdatedResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class getUpdatedResponse { }

[MessageContract(WrapperName = "getUserInfo", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class getUserInfoRequest { }

[MessageContract(WrapperName = "invalidateSessions", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class invalidateSessionsRequest { }

[MessageContract(WrapperName = "invalidateSessionsResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class invalidateSessionsResponse { }

[MessageContract(WrapperName = "login", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class loginRequest
{
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public string username;
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 1)] public string password;
}

[MessageContract(WrapperName = "loginResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class loginResponse
{
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public LoginResult result;
}

[MessageContract(WrapperName = "logout", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class logoutRequest { }

[MessageContract(WrapperName = "logoutResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class logoutResponse { }

[MessageContract(WrapperName = "merge", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class mergeRequest1 { }

[MessageContract(WrapperName = "mergeResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class mergeResponse { }

[MessageContract(WrapperName = "process", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class processRequest1 { }

[MessageContract(WrapperName = "processResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class processResponse { }

[MessageContract(WrapperName = "queryAll", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class queryAllRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public string queryString;
}

[MessageContract(WrapperName = "queryAllResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class queryAllResponse
{
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public QueryResult result;
}

[MessageContract(WrapperName = "queryMore", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class queryMoreRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public string queryLocator;
}

[MessageContract(WrapperName = "queryMoreResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class queryMoreResponse
{
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public QueryResult result;
}

[MessageContract(WrapperName = "query", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class queryRequest
{
    [MessageHeader(Namespace = "urn:partner.soap.sforce.com")] public SessionHeader SessionHeader;
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public string queryString;
}

[MessageContract(WrapperName = "queryResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class queryResponse
{
    [MessageBodyMember(Namespace = "urn:partner.soap.sforce.com", Order = 0)] public QueryResult result;
}

[MessageContract(WrapperName = "resetPassword", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class resetPasswordRequest { }

[MessageContract(WrapperName = "resetPasswordResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class resetPasswordResponse { }

[MessageContract(WrapperName = "retrieve", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class retrieveRequest { }

[MessageContract(WrapperName = "retrieveResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class retrieveResponse { }

[MessageContract(WrapperName = "search", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class searchRequest { }

[MessageContract(WrapperName = "searchResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class searchResponse { }

[MessageContract(WrapperName = "setPassword", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class setPasswordRequest { }

[MessageContract(WrapperName = "setPasswordResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class setPasswordResponse { }

[MessageContract(WrapperName = "undelete", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class undeleteRequest { }

[MessageContract(WrapperName = "undeleteResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class undeleteResponse { }

[MessageContract(WrapperName = "update", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class updateRequest { }

[MessageContract(WrapperName = "updateResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class updateResponse { }

[MessageContract(WrapperName = "upsert", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class upsertRequest { }

[MessageContract(WrapperName = "upsertResponse", WrapperNamespace = "urn:partner.soap.sforce.com", IsWrapped = true)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class upsertResponse { }
