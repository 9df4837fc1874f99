/*
 * Carries which user edit action raised a chart-edited event.
 */
using System;
namespace LorsaNor
{
	public class SimpleDataChartWasEditedEventArgs: EventArgs
	{

		public SimpleDataChartWasEditedUserAction UserAction;

		public SimpleDataChartWasEditedEventArgs(SimpleDataChartWasEditedUserAction _UserAction)
		{
			this.UserAction = _UserAction;
		}
	}
}
