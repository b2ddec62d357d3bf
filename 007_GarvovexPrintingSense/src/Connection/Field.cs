/*
 * Wraps one app field. The app-level field reads the list pages and dimension info, and the engine
 * field makes selections. Selections run through the owning connection's PerformSelection, and
 * reads turn each cell into a FieldValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;
using Garvovex.Printing.Sense.Core;
using FieldValue = Garvovex.Printing.Sense.Core.FieldValue;

namespace Garvovex.Printing.Sense.Connection
{
    class Field: BaseObject
    {
        private readonly SelneTro.Client.IAppField _appField;
        private readonly Engine.Field _field;

        public Field(Connection connection, SelneTro.Client.IAppField appField, Engine.Field field): base(connection)
        {
            _appField = appField;
            _field = field;
        }

        /// <summary>
        /// Cells become numeric values unless the dimension is discrete, in which case their text
        /// is kept.
        /// </summary>
        protected Func<NxCell, FieldValue> GetToFieldValue()
        {
            return _appField.DimensionInfo.DimensionType != NxDimensionType.Discrete
                ? (Func<NxCell, FieldValue>) (c => new FieldValue(c.Num))
                : c => new FieldValue(c.Text);
        }

        public void SelectValues(IEnumerable<FieldValue> values)
        {
            Connection.PerformSelection(() => _field.SelectValues(values.Select(v => new Engine.FieldValue{ Text = v.Text, IsNumeric = v.IsNumeric, Number = v.Number }), false, true));
        }

        public void ClearSelections()
        {
            Connection.PerformSelection(() => _field.Clear());
        }

        public void SelectValues(params FieldValue[] values)
        {
            SelectValues((IEnumerable<FieldValue>) values);
        }

        public IEnumerable<FieldValue> GetSelectedValues()
        {
            // The selected cells of each current page are read in parallel, so the order of the
            // resulting values is not guaranteed.
            return _appField.ListObjectPager.CurrentPages.AsParallel().SelectMany(p => _appField.GetSelected(new[] { p })).AllCells().Select(GetToFieldValue());
        }

        public IEnumerable<FieldValue> GetAvailableValues()
        {
            var stateCounts = _appField.DimensionInfo.StateCounts;
            // When any value is selected or selected-excluded, the selected values are returned in
            // place of the optional ones.
            if (stateCounts.Selected + stateCounts.SelectedExcluded > 0)
                return GetSelectedValues();
            return _appField.GetOptional(_appField.ListObjectPager.CurrentPages).AsParallel().AllCells().Select(GetToFieldValue());
        }
    }
}
