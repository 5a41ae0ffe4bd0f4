/*
 * Holds one brush style entry for a style menu as a fixed bundle of the style, its tooltip, the
 * action that sets it, an enabled flag and three caller-supplied commands. Nothing can be changed
 * after construction, and the entry reports no children.
 */
namespace GARTARO.C1.ViewModels.Styles.BrushStyles;

using System.Collections.Generic;
using System.Windows.Input;
using Core;
using Core.StylesSupport;
using static Core.StylesSupport.StyleSetter;

public class BrushStyleMenuItemViewModel : ViewModelBase, IStyleMenuItemWithStyleAndAction
{     
    public BrushStyleMenuItemViewModel(IStyle argStyle, IStyleTooltip argToolTip, SetAction argAction, 
                                       bool argIsEnabled, ICommand argStyleClickedCommand,
                                       ICommand argDeleteStyleCommand, ICommand argOpenKeyboardShortcutEditor)
    {
        Action = argAction;
        Style = argStyle;
        ToolTip = argToolTip;
        Click = argStyleClickedCommand;
        DeleteStyle = argDeleteStyleCommand;
        OpenKeyboardShortcutEditor = argOpenKeyboardShortcutEditor;
        IsEnabled = argIsEnabled;
    }  
    
    public ICommand Click { get; }
    public ICommand DeleteStyle { get; }
    public ICommand OpenKeyboardShortcutEditor { get; }
    /// <summary>
    /// Virtual so derived entries can show other text; by default this is the style's own name.
    /// </summary>
    public virtual string DisplayName => Style.StyleName;
    
    public IStyleTooltip ToolTip { get; }
    
    public SetAction Action { get; }

    public bool IsEnabled { get; }

    public IStyle Style { get; }

    public bool HasChildren => false;

    /// <summary>
    /// Built-in status is derived from the style's origin rather than passed in.
    /// </summary>
    public bool IsBuiltIn => Style.Origin.IsBuiltInStyleBrush();
    
    /// <summary>
    /// A new empty list is created on every read.
    /// </summary>
    public IEnumerable<IStyleMenuItem> Children => new List<IStyleMenuItem>();
}
