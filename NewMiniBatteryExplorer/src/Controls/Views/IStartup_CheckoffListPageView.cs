/*
 * Contract for the checkoff list page: a get-only question count and the list of answers.
 */
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_CheckoffListPageView : IView
    {
        // IO
        int NumQuestions { get; }
        List<Enum_CheckoffListAnswer> Answers { get; set; }
    }
}
