/*
 * Holds a Salesforce Bulk API job status as XmlSerializer reads it from a jobInfo element in the
 * async dataload namespace. The members carry no attributes, so each property maps to the child
 * element of the same name, which is why the names are lowercase. Every value stays a string,
 * counts and times included, so callers parse numbers and dates themselves.
 */
using System;
using System.Xml.Serialization;

namespace Garvovex.Connectors.SFDC.Core{
   
    [Serializable]
    [XmlRoot(ElementName = "jobInfo", Namespace = "http://www.force.com/2009/06/asyncapi/dataload")]
    public class JobInfo
    {
        public string id { get; set; }
        public string operation { get; set; }
        public string createdById { get; set; }
        public string createdDate { get; set; }
        public string systemModstamp { get; set; }
        public string state { get; set; }
        public string concurrencyMode { get; set; }
        public string contentType { get; set; }
        public string numberBatchesQueued { get; set; }
        public string numberBatchesInProgress { get; set; }
        public string numberBatchesCompleted { get; set; }
        public string numberBatchesFailed { get; set; }
        public string numberBatchesTotal { get; set; }
        public string numberRecordsProcessed { get; set; }
        public string numberRetries { get; set; }
        public string apiVersion { get; set; }
        public string numberRecordsFailed { get; set; }
        public string totalProcessingTime { get; set; }
        public string apiActiveProcessingTime { get; set; }
        public string apexProcessingTime { get; set; }
    }
}
