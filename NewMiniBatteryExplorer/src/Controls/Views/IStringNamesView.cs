/*
 * A view that shows a title and a list of string names.
 */
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
	public interface IStringNamesView : IView
	{
		string Title
		{
			get;
			set;
		}

		List<string> Names
		{
			get;
			set;
		}
		
	}
}
