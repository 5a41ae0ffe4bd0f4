/*
 * Defines what a curve editor control needs from its view model: the curve points, a selected and
 * a hidden point tracked by index, the hovered point, and commands to add and remove points.
 * Pointer handling passes coordinates plus extra grip margins on X and Y to the hit-testing
 * methods, which update hovering or selection. StartPointDragging and EndPointDragging bracket a
 * drag, alongside the PointDraggingStarted and PointDraggingEnded events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.Tools.Curves
{
    public interface ICurvesControlViewModel
    {
        /// <summary>
        /// Paired with NoPointSelected for the case where no point is selected.
        /// </summary>
        int SelectedPointIndex { get; }
        bool NoPointSelected();
        int HiddenPointIndex { get; }
        bool NoHiddenPointSelected();
        public event PropertyChangedEventHandler PropertyChanged;
        SimpleCommand AddPointCommand { get; }
        ColorChannel ColorChannel { get; set; }
        Point ContextMenuPosition { get; set; }
        PointCollection CurveDrawPoints { get; }
        ICaptureOneDocument Document { get; set; }
        Point? HoveredPoint { get; }
        IEnumerable<Point> Points { get; }
        SimpleCommand RemoveAllPointsCommand { get; }
        SimpleCommand RemoveSelectedPointCommand { get; }
        bool Visible { get; set; }
        event EventHandler<CurveChangedEventArgs>? OnCurveChanged;
        event EventHandler? PointDraggingEnded;
        event EventHandler? PointDraggingStarted;
        event Action<Point, bool, Point?>? UpdateCurvesUpdateValues;
        void EndPointDragging();
        Point GetPointForPreview(double argX);
        Point? GetSelectedPoint();
        Point? GetTheClosestPointFromCoordinates(Point argCurrentPointCooridnates);
        /// <summary>
        /// Takes the same point, button flag and optional clamping point that the
        /// UpdateCurvesUpdateValues event carries.
        /// </summary>
        void OnUpdateCurvesOutputValues(Point argPoint, bool argButtonPressed, Point? argClampingPoint);
        void SelectNextPoint();
        void SetPoints(IReadOnlyList<Point> argPoints);
        bool SetSelectedPoint(Point argNewPoint, bool argWithinDragArea);
        void StartPointDragging(Point argCoordinates, double argExtraGripX, double argExtraGripY);
        void UpdateHoveredPoint(CurveUpdatePointMode argMode);
        int UpdateHoveringFromCoordinates(Point argCoordinates, double argExtraGripX, double argExtraGripY);
        bool UpdateSelectedFromCoordinates(Point argCoordinates, double argExtraGripX, double argExtraGripY, bool argResetIfNoMatch);
        void UpdateSelectedPoint(CurveUpdatePointMode argMode, bool argBoost);
    }
}
