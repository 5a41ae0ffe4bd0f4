namespace GARTARO.C1.ViewModels.SplashScreen;

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MVVM;
using Localization;

public class SplashScreenViewModel : ViewModelBase
{
    /// <summary>
    /// Computed once per process from the executing assembly file's last-write time, not from the
    /// current clock, and formatted with the invariant culture.
    /// </summary>
    private static readonly string s_buildYear = new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime.Year.ToString(CultureInfo.InvariantCulture);

    private readonly Func<string> m_getBrandVersion;
    private readonly Func<string> m_getTitle;

    private static readonly string[] s_splashScreenTips =
    {
        Localize.SPLASHSCREEN_TIP_1,
        Localize.SPLASHSCREEN_TIP_2,
        Localize.SPLASHSCREEN_TIP_3,
        Localize.SPLASHSCREEN_TIP_4_WIN,
        Localize.SPLASHSCREEN_TIP_5,
        Localize.SPLASHSCREEN_TIP_6,
        Localize.SPLASHSCREEN_TIP_7,
        Localize.SPLASHSCREEN_TIP_8,
        Localize.SPLASHSCREEN_TIP_9_WIN,
        Localize.SPLASHSCREEN_TIP_10_WIN
    };

    /// <summary>
    /// Set only in the constructor, and as a plain field it raises no change notice.
    /// </summary>
    public string TipText;
    public string LoadingMessage { get; private set; } = Localize.LOADING_COLLECTION;
    public string CopyrightText { get; } = "© 1995 - " + s_buildYear + " BriviVel " + Localize.SPLASHSCREEN_COPYRIGHT_LINE2;
    public bool IsLoading { get; private set; } = true;

    public SplashScreenViewModel(Func<string> argGetBrandVersion, Func<string> argGetTitle)
    {
        m_getBrandVersion = argGetBrandVersion;
        m_getTitle = argGetTitle;
       
        TipText = RandomTip();
    }
    
    /// <summary>
    /// The title callback runs on every read, and there is no null check here, unlike Variant,
    /// which returns null when its callback is null.
    /// </summary>
    public string Title => m_getTitle().ToUpper();

    public string Variant => m_getBrandVersion?.Invoke();

    private static string RandomTip()
    {
        var random = new Random();
        // Random.Next(n) returns 0 to n-1, so with the ten tips listed any index from 0 to 9 can
        // be picked.
        return s_splashScreenTips.ElementAt(random.Next(s_splashScreenTips.Length));
    }

    public void ReloadLicenseDependentInfoLabels()
    {
        IsLoading = false;
        OnPropertyChanged(nameof(Variant));
        OnPropertyChanged(nameof(Title));
        OnPropertyChanged(nameof(IsLoading));
    }

    public void UpdateLoadingMessage(string argLoadingMessage)
    {
        LoadingMessage = argLoadingMessage;
        OnPropertyChanged(nameof(LoadingMessage));

        IsLoading = true;
        OnPropertyChanged(nameof(IsLoading));
    }
}
