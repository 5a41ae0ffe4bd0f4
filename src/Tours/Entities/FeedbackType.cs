/*
 * Tour feedback kinds: a question or a rating.
 */
namespace GARTARO.C1.ViewModels.Tours.Entities;

public enum FeedbackType
{
    Question,
    Rating,
}
