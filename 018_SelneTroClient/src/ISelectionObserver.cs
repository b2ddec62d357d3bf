/*
 * A generic object that reports selection state. It exposes typed properties and layout, lets the
 * caller set or read a named selection state, and answers which fields have selections and how
 * many values are selected. Each query except GetAllSelectedValues comes as a blocking call plus a
 * Task-returning twin with the same arguments.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface ISelectionObserver : IGenericObject
    {
        SelectionObserverProperties Properties { get; set; }
        Task<SelectionObserverProperties> GetPropertiesAsync();
        Task<SelectionObserverLayout> GetLayoutAsync();
        SelectionObserverLayout Layout { get; }


        void SetSelectionState(string stateName);
        Task SetSelectionStateAsync(string stateName);
        string GetSelectionState();
        Task<string> GetSelectionStateAsync();
        bool HasAnySelections();
        Task<bool> HasAnySelectionsAsync();
        int GetNumberOfFieldsWithSelections();
        Task<int> GetNumberOfFieldsWithSelectionsAsync();
        IEnumerable<string> GetNamesOfFieldsWithSelections();
        Task<IEnumerable<string>> GetNamesOfFieldsWithSelectionsAsync();
        bool FieldHasSelections(string fieldName);
        Task<bool> FieldHasSelectionsAsync(string fieldName);
        int GetFieldSelectionCount(string fieldName);
        Task<int> GetFieldSelectionCountAsync(string fieldName);
        DataPager GetSelectionPager(string fieldName);
        Task<DataPager> GetSelectionPagerAsync(string fieldName);
        /// <summary>
        /// The page size defaults to 20 when omitted. Unlike the other queries, this one is
        /// declared only in blocking form.
        /// </summary>
        IEnumerable<NxCell> GetAllSelectedValues(string fieldName, int pageSize = 20);
    }
}
