/*
 * Models Salesforce Bulk API batch status XML for XmlSerializer. BatchInfo is the batchInfoList
 * root, and its repeated batchInfo elements fill the BatchStatus array. BatchStatus can also be
 * the root of a single batchInfo document. Its properties map to child elements of the same name
 * and keep every value as a string, counts and dates included.
 */
using System;
using System.Xml.Serialization;

namespace Garvovex.Connectors.SFDC.Core{   
    [Serializable]
    [XmlRoot(ElementName = "batchInfoList", 
             Namespace = "http://www.force.com/2009/06/asyncapi/dataload")]
    public class BatchInfo
    {
        [XmlElement(ElementName = "batchInfo", 
            Namespace = "http://www.force.com/2009/06/asyncapi/dataload")]
        public BatchStatus[] batchInfo { get; set; }
    }

    [Serializable]
    [XmlRoot(ElementName = "batchInfo", 
             Namespace = "http://www.force.com/2009/06/asyncapi/dataload")]
    public class BatchStatus
    {
        public string id { get; set; }
        public string jobId { get; set; }

        public string createdDate { get; set; }
        public string systemModstamp { get; set; }
        public string state { get; set; }
        public string stateMessage { get; set; }
        public string numberRecordsProcessed { get; set; }
        public string numberRecordsFailed { get; set; }
        public string totalProcessingTime { get; set; }
        public string apiActiveProcessingTime { get; set; }
        public string apexProcessingTime { get; set; }
    }

    /// <summary>
    /// State strings to compare against BatchStatus.state; not processed is defined in two
    /// spellings, with and without a space.
    /// </summary>
    public class BatchStatusStates
    {
        public const string Completed = "Completed";
        public const string Failed = "Failed";
        public const string NotProcessed = "NotProcessed";
        public const string NotProcessed1 = "Not Processed";
    }
}
