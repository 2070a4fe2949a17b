/*
 * Rewrites one numeric column of a result row, F_ plus the field name, as text with the field's
 * fixed number of decimal places.
 */
using System;
using System.Collections.Generic;
using VelriNo.Web.Models;

namespace VelriNo.Web.Utils
{
  public class NumericTextConverter
  {
    private string formatter;
    private double decimalFactor = 1.0;
    public NumericTextConverter(FieldData field)
    {
      DbName = DBSeeker.FIELD_COLUMN_PREFIX + field.Name;
      // E.g. DecimalPlaces 2 gives format 0.00, turning 3.14159 into 3.14; zero places gives 0 and
      // rounds to a whole number.
      if (field.DecimalPlaces > 0)
      {
        this.formatter = "0.";
        for(int i =0; i< field.DecimalPlaces; i++) {
          this.formatter += "0";
        }
      }
      else
        this.formatter = "0";
    }
    public void Convert(IDictionary<string, Object> rowData)
    {
      if (rowData == null) return;
      var value = rowData[DbName];
      if (value == null) return;
      double doubleValue = 0;
      // Null or non-numeric values are left unchanged.
      if (!double.TryParse(value.ToString(), out doubleValue))
        return;
      rowData[DbName] = doubleValue.ToString(this.formatter);
    }

    public string DbName { get; set; }
  }
}
