/*
 * Placements for a tour card near or far from the tools at the top or bottom, or centered.
 */
namespace GARTARO.C1.ViewModels.Tours.Entities;

public enum FlexibleTourCardPosition
{
    None,
    TopNearToTools,
    TopFarFromTools,
    BottomNearToTools,
    BottomFarFromTools,
    Center,
}
