// Stand-in for Telerik UI for Blazor (commercial, not served here): enums, icons, editor tools and event/state types.
using System.Collections;
using Telerik.DataSource;

namespace Telerik.Blazor
{
    public enum GridSelectionMode { None, Single, Multiple }
    public enum GridFilterMode { None, FilterMenu }
    /// <summary>
    /// There is no Right member, unlike Telerik's ColumnTextAlign.
    /// </summary>
    public enum ColumnTextAlign { Left, Center }
    /// <summary>
    /// Only Sum exists here; Telerik's GridAggregateType also has Average, Count, Min and Max.
    /// </summary>
    public enum GridAggregateType { Sum }
    public enum AdaptiveMode { None }
    public enum UploadOperationType { Upload }
    public enum EditorEditMode { Div, Iframe }
}

namespace Telerik.SvgIcons
{
    /// <summary>Icons are Bootstrap Icons CSS classes.</summary>
    public static class SvgIcon
    {
        /// <summary>
        /// Here this is a Bootstrap Icons class string, where Telerik's SvgIcon members are
        /// ISvgIcon objects drawn as inline SVG.
        /// </summary>
        public static string FileExcel => "bi bi-file-earmark-excel";
    }
}

namespace Telerik.Blazor.Components.Editor
{
    public interface IEditorTool { }
    public class EditorButtonGroup(params IEditorTool[] tools) : IEditorTool
    {
        public IReadOnlyList<IEditorTool> Tools { get; } = tools;
    }
    public class Bold : IEditorTool { }
    public class Italic : IEditorTool { }
    public class Underline : IEditorTool { }
}

namespace Telerik.Blazor.Components
{
    public class GridReadEventArgs
    {
        public DataSourceRequest Request { get; init; } = new();
        /// <summary>Rows of the requested page, set by the OnRead handler; left null, the grid keeps its rows.</summary>
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
        public IEnumerable<AggregateResult> AggregateResults { get; set; }
    }

    public class GridRowRenderEventArgs
    {
        public string Class { get; set; }
    }

    public class GridState<TItem>
    {
        public ICollection<SortDescriptor> SortDescriptors { get; set; } = new List<SortDescriptor>();
        public ICollection<IFilterDescriptor> FilterDescriptors { get; set; } = new List<IFilterDescriptor>();
    }

    public class GridStateEventArgs<TItem>
    {
        public GridState<TItem> GridState { get; set; }
    }

    public class GridGroupTemplateContext
    {
        public object Sum { get; set; }
    }

    public class UploadSelectEventArgs { }

    public class UploadEventArgs { }

    public class UploadProgressEventArgs
    {
        /// <summary>0 to 100.</summary>
        public int Progress { get; set; }
    }

    public class UploadHttpRequest
    {
        public string ResponseText { get; set; }
    }

    public class UploadSuccessEventArgs
    {
        public UploadOperationType Operation { get; set; }
        public UploadHttpRequest Request { get; set; }
    }

    public class UploadErrorEventArgs
    {
        public UploadHttpRequest Request { get; set; }
    }
}
