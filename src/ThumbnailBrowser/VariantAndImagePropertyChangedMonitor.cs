using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// Listens to the property changes of the variants a browser shows and hands them on unchanged.
/// </summary>
public class VariantAndImagePropertyChangedMonitor : IDisposable
{
    private readonly List<IVariant> m_variants = new();

    public event PropertyChangedEventHandler? VariantPropertyChanged;

    /// <summary>Replaces the monitored variants.</summary>
    public void SetVariants(IEnumerable<IVariant> argVariants)
    {
        foreach (var variant in m_variants)
        {
            variant.PropertyChanged -= OnVariantPropertyChanged;
        }
        m_variants.Clear();
        m_variants.AddRange(argVariants.Distinct());
        foreach (var variant in m_variants)
        {
            variant.PropertyChanged += OnVariantPropertyChanged;
        }
    }

    private void OnVariantPropertyChanged(object argSender, PropertyChangedEventArgs argE)
    {
        VariantPropertyChanged?.Invoke(argSender, argE);
    }

    public void Dispose()
    {
        SetVariants(Enumerable.Empty<IVariant>());
    }
}
