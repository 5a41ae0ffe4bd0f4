/*
 * A tour with an id, a name and its array of steps.
 */
namespace GARTARO.C1.ViewModels.Tours.Entities
{
    public interface ITour
    {
        string Id { get; }
        
        string Name { get; }
        
        ITourStep[] Steps { get; }
    }
}
