#pragma warning disable 1591
using Salesforce.Partner;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="urn:partner.soap.sforce.com", ConfigurationName="Soap")]
public interface Soap {
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.LoginFault), Action="", Name="LoginFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    loginResponse login(loginRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<loginResponse> loginAsync(loginRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSObjectResponse describeSObject(describeSObjectRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSObjectResponse> describeSObjectAsync(describeSObjectRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSObjectsResponse describeSObjects(describeSObjectsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSObjectsResponse> describeSObjectsAsync(describeSObjectsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeGlobalResponse describeGlobal(describeGlobalRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeGlobalResponse> describeGlobalAsync(describeGlobalRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeDataCategoryGroupsResponse describeDataCategoryGroups(describeDataCategoryGroupsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeDataCategoryGroupsResponse> describeDataCategoryGroupsAsync(describeDataCategoryGroupsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeDataCategoryGroupStructuresResponse describeDataCategoryGroupStructures(describeDataCategoryGroupStructuresRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeDataCategoryGroupStructuresResponse> describeDataCategoryGroupStructuresAsync(describeDataCategoryGroupStructuresRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeDataCategoryMappingsResponse describeDataCategoryMappings(describeDataCategoryMappingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeDataCategoryMappingsResponse> describeDataCategoryMappingsAsync(describeDataCategoryMappingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeKnowledgeSettingsResponse describeKnowledgeSettings(describeKnowledgeSettingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeKnowledgeSettingsResponse> describeKnowledgeSettingsAsync(describeKnowledgeSettingsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeAppMenuResponse describeAppMenu(describeAppMenuRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeAppMenuResponse> describeAppMenuAsync(describeAppMenuRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeGlobalThemeResponse describeGlobalTheme(describeGlobalThemeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeGlobalThemeResponse> describeGlobalThemeAsync(describeGlobalThemeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeThemeResponse describeTheme(describeThemeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeThemeResponse> describeThemeAsync(describeThemeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeLayoutResponse describeLayout(describeLayoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeLayoutResponse> describeLayoutAsync(describeLayoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSoftphoneLayoutResponse describeSoftphoneLayout(describeSoftphoneLayoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSoftphoneLayoutResponse> describeSoftphoneLayoutAsync(describeSoftphoneLayoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSearchLayoutsResponse describeSearchLayouts(describeSearchLayoutsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSearchLayoutsResponse> describeSearchLayoutsAsync(describeSearchLayoutsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSearchableEntitiesResponse describeSearchableEntities(describeSearchableEntitiesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSearchableEntitiesResponse> describeSearchableEntitiesAsync(describeSearchableEntitiesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSearchScopeOrderResponse describeSearchScopeOrder(describeSearchScopeOrderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSearchScopeOrderResponse> describeSearchScopeOrderAsync(describeSearchScopeOrderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeCompactLayoutsResponse describeCompactLayouts(describeCompactLayoutsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeCompactLayoutsResponse> describeCompactLayoutsAsync(describeCompactLayoutsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describePathAssistantsResponse describePathAssistants(describePathAssistantsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describePathAssistantsResponse> describePathAssistantsAsync(describePathAssistantsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeApprovalLayoutResponse describeApprovalLayout(describeApprovalLayoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeApprovalLayoutResponse> describeApprovalLayoutAsync(describeApprovalLayoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSoqlListViewsResponse describeSoqlListViews(describeSoqlListViewsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSoqlListViewsResponse> describeSoqlListViewsAsync(describeSoqlListViewsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    executeListViewResponse executeListView(executeListViewRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<executeListViewResponse> executeListViewAsync(executeListViewRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeSObjectListViewsResponse describeSObjectListViews(describeSObjectListViewsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeSObjectListViewsResponse> describeSObjectListViewsAsync(describeSObjectListViewsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeTabsResponse describeTabs(describeTabsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeTabsResponse> describeTabsAsync(describeTabsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeAllTabsResponse describeAllTabs(describeAllTabsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeAllTabsResponse> describeAllTabsAsync(describeAllTabsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describePrimaryCompactLayoutsResponse describePrimaryCompactLayouts(describePrimaryCompactLayoutsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describePrimaryCompactLayoutsResponse> describePrimaryCompactLayoutsAsync(describePrimaryCompactLayoutsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    createResponse create(createRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<createResponse> createAsync(createRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    updateResponse update(updateRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<updateResponse> updateAsync(updateRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    upsertResponse upsert(upsertRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<upsertResponse> upsertAsync(upsertRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    mergeResponse merge(mergeRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<mergeResponse> mergeAsync(mergeRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    deleteResponse delete(deleteRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<deleteResponse> deleteAsync(deleteRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    undeleteResponse undelete(undeleteRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<undeleteResponse> undeleteAsync(undeleteRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    emptyRecycleBinResponse emptyRecycleBin(emptyRecycleBinRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<emptyRecycleBinResponse> emptyRecycleBinAsync(emptyRecycleBinRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    retrieveResponse retrieve(retrieveRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<retrieveResponse> retrieveAsync(retrieveRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    processResponse process(processRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<processResponse> processAsync(processRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    convertLeadResponse convertLead(convertLeadRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<convertLeadResponse> convertLeadAsync(convertLeadRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    logoutResponse logout(logoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<logoutResponse> logoutAsync(logoutRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    invalidateSessionsResponse invalidateSessions(invalidateSessionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<invalidateSessionsResponse> invalidateSessionsAsync(invalidateSessionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    getDeletedResponse getDeleted(getDeletedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getDeletedResponse> getDeletedAsync(getDeletedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    getUpdatedResponse getUpdated(getUpdatedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getUpdatedResponse> getUpdatedAsync(getUpdatedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidQueryLocatorFault), Action="", Name="InvalidQueryLocatorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    queryResponse query(queryRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<queryResponse> queryAsync(queryRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidQueryLocatorFault), Action="", Name="InvalidQueryLocatorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    queryAllResponse queryAll(queryAllRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<queryAllResponse> queryAllAsync(queryAllRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidQueryLocatorFault), Action="", Name="InvalidQueryLocatorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.MalformedQueryFault), Action="", Name="MalformedQueryFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    queryMoreResponse queryMore(queryMoreRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<queryMoreResponse> queryMoreAsync(queryMoreRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.MalformedSearchFault), Action="", Name="MalformedSearchFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    searchResponse search(searchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<searchResponse> searchAsync(searchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    getServerTimestampResponse getServerTimestamp(getServerTimestampRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getServerTimestampResponse> getServerTimestampAsync(getServerTimestampRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidNewPasswordFault), Action="", Name="InvalidNewPasswordFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    setPasswordResponse setPassword(setPasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<setPasswordResponse> setPasswordAsync(setPasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidNewPasswordFault), Action="", Name="InvalidNewPasswordFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidOldPasswordFault), Action="", Name="InvalidOldPasswordFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    changeOwnPasswordResponse changeOwnPassword(changeOwnPasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<changeOwnPasswordResponse> changeOwnPasswordAsync(changeOwnPasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    resetPasswordResponse resetPassword(resetPasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<resetPasswordResponse> resetPasswordAsync(resetPasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    getUserInfoResponse getUserInfo(getUserInfoRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<getUserInfoResponse> getUserInfoAsync(getUserInfoRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    deleteByExampleResponse deleteByExample(deleteByExampleRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<deleteByExampleResponse> deleteByExampleAsync(deleteByExampleRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    sendEmailMessageResponse sendEmailMessage(sendEmailMessageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<sendEmailMessageResponse> sendEmailMessageAsync(sendEmailMessageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    sendEmailResponse sendEmail(sendEmailRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<sendEmailResponse> sendEmailAsync(sendEmailRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    renderEmailTemplateResponse renderEmailTemplate(renderEmailTemplateRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<renderEmailTemplateResponse> renderEmailTemplateAsync(renderEmailTemplateRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    renderStoredEmailTemplateResponse renderStoredEmailTemplate(renderStoredEmailTemplateRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<renderStoredEmailTemplateResponse> renderStoredEmailTemplateAsync(renderStoredEmailTemplateRequest1 request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    performQuickActionsResponse performQuickActions(performQuickActionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<performQuickActionsResponse> performQuickActionsAsync(performQuickActionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeQuickActionsResponse describeQuickActions(describeQuickActionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeQuickActionsResponse> describeQuickActionsAsync(describeQuickActionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeQuickActionsForRecordTypeResponse describeQuickActionsForRecordType(describeQuickActionsForRecordTypeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeQuickActionsForRecordTypeResponse> describeQuickActionsForRecordTypeAsync(describeQuickActionsForRecordTypeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeAvailableQuickActionsResponse describeAvailableQuickActions(describeAvailableQuickActionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeAvailableQuickActionsResponse> describeAvailableQuickActionsAsync(describeAvailableQuickActionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    retrieveQuickActionTemplatesResponse retrieveQuickActionTemplates(retrieveQuickActionTemplatesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<retrieveQuickActionTemplatesResponse> retrieveQuickActionTemplatesAsync(retrieveQuickActionTemplatesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    retrieveMassQuickActionTemplatesResponse retrieveMassQuickActionTemplates(retrieveMassQuickActionTemplatesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<retrieveMassQuickActionTemplatesResponse> retrieveMassQuickActionTemplatesAsync(retrieveMassQuickActionTemplatesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeVisualForceResponse describeVisualForce(describeVisualForceRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeVisualForceResponse> describeVisualForceAsync(describeVisualForceRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidSObjectFault), Action="", Name="InvalidSObjectFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidFieldFault), Action="", Name="InvalidFieldFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    findDuplicatesResponse findDuplicates(findDuplicatesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<findDuplicatesResponse> findDuplicatesAsync(findDuplicatesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.InvalidIdFault), Action="", Name="InvalidIdFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.FaultContractAttribute(typeof(fault.partner.soap.sforce.com.UnexpectedErrorFault), Action="", Name="UnexpectedErrorFault", Namespace="urn:fault.partner.soap.sforce.com")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    findDuplicatesByIdsResponse findDuplicatesByIds(findDuplicatesByIdsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<findDuplicatesByIdsResponse> findDuplicatesByIdsAsync(findDuplicatesByIdsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ApiFault))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ChangeEventHeader))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NameObjectValuePair))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutFieldsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchLayoutButtonsDisplayed))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(location))]
    describeNounsResponse describeNouns(describeNounsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
    System.Threading.Tasks.Task<describeNounsResponse> describeNounsAsync(describeNounsRequest request);
}

#pragma warning restore 1591
