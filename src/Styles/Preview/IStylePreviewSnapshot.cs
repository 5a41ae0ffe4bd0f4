namespace GARTARO.C1.ViewModels.Styles.Preview;

/// <summary>
/// What a style preview changed on a variant, ready to be put back.
/// </summary>
public interface IStylePreviewSnapshot
{
    void ApplySnapshot();
}
