/*
 * Exposes seven export preferences as read-write booleans, covering originals with adjustments,
 * movies, completion notices, session favorites, ExportAsEIP and the advanced export switch.
 */
namespace GARTARO.C1.ViewModels.Tools.Export
{
    public interface IExportAppSettingsBridge
    {
        bool ExportOriginalsWithAdjustments { get; set; }
        bool ExportIncludesMovies { get; set; }
        bool ExportVariantsNotifyWhenCompleted { get; set; }
        bool ExportOriginalsNotifyWhenCompleted { get; set; }
        bool ExportAddToSessionFavorites { get; set; }
        bool ExportAsEIP { get; set; }
        bool AdvancedExportActive { get; set; }
    }
}
