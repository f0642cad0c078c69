// Stand-in for the module ControlsLogic, interface side: column layout of a grid.
using System.Collections.Generic;

namespace Telvovio.ControlsLogic.Interface
{
	/// <summary>Formát mřížky: její sloupce.</summary>
	public class GGridFormat
	{
		public List<GColumn> Columns { get; } = new List<GColumn>();
	}

	/// <summary>Sloupec mřížky: typ, název datového sloupce a titulek.</summary>
	public class GColumn
	{
		public enum ColumnTypeEnum
		{
			Standard
		}

		public GColumn(ColumnTypeEnum columnType, string name, string caption)
		{
			ColumnType = columnType;
			Name = name;
			Caption = caption;
		}

		public ColumnTypeEnum ColumnType { get; }

		public string Name { get; }

		public string Caption { get; }
	}
}
