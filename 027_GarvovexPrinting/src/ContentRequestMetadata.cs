/*
 * Holds plain data carriers used by content requests: variable entries with copy helpers, cycle
 * properties and values, and the metadata object that a request shares with the responses built
 * from it.
 */
namespace Garvovex.Printing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class VariableBag
    {
        public static List<VariableBag> cloneList(List<VariableBag> list)
        {
            List<VariableBag> retList = new List<VariableBag>(list.Count);
            // Each element is copied with Clone, so changing the new list or its entries leaves
            // the source untouched. A null list throws at list.Count, and a null element throws
            // inside the lambda.
            retList.AddRange(list.Select(v => v.Clone()));
            return retList;
        }

        public VariableBag Clone()
        {
            // The copy goes field by field. Every field is a value type or an immutable string, so
            // the copy shares no mutable state with the original.
            return new VariableBag()
            {
                ConnectionId = this.ConnectionId,
                Id = this.Id,
                Position = this.Position,
                VariableType = this.VariableType,
                Value = this.Value,
                ResolvedValue = this.ResolvedValue,
                Name = this.Name,
                IsFileNameVariable = this.IsFileNameVariable,
                AppFolderId = this.AppFolderId               
            };
        }

        public Nullable<Guid> ConnectionId;
        public Guid Id;
        public int Position;
        public string VariableType;
        public string Value;
        public string ResolvedValue;
        public string Name;
        public bool IsFileNameVariable;
        public Guid AppFolderId;
    }

    public class RootCycleProperties
    {
        public Guid ConnectionId { get; set; }
        public string FieldId { get; set; }
    }

    public class CycleValueBag
    {
        public Guid ConnectionId;
        public string TemplateId;
        public string FieldName;
        public string DisplayValue;
    }

    /// <summary>
    /// BaseContentResponse assigns this class instance by reference, so a value set on a request's
    /// metadata is visible from every response built from that request.
    /// </summary>
    public class ContentReqestMetadata
    {
        public Guid TransformationId { get; set; }
        public int RetriesAttempt { get; set; }
    }
}
