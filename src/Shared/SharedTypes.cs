namespace Bralerio.Shared
{
    /// <summary>
    /// A widget as SaveWidgetMaster stores it in WidgetMaster.
    /// </summary>
    public class WidgetMaster
    {
        public int WidgetID { get; set; }
        public int WidgetType { get; set; }
        public string WidgetTitle { get; set; }
        public string WidgetSetting { get; set; }
        public string WidgetThumb { get; set; }
        public int CBy { get; set; }
        public int MBy { get; set; }
    }

    /// <summary>
    /// A layout as SaveLayoutMaster stores it in Layout_AppConfig_Master.
    /// </summary>
    public class Layout_AppConfig_Master
    {
        public int LayoutID { get; set; }
        public int WidgetID { get; set; }
        public int Position { get; set; }
        public string LayoutConfig { get; set; }
        public int CBy { get; set; }
        public int MBy { get; set; }
    }
}
