// Stand-in for the Loxodon Framework (Loxodon.Framework.Views): the game names the namespace but
// uses none of its views, so it holds only the view locator's type.
namespace Loxodon.Framework.Views
{
    public interface IUIViewLocator
    {
    }
}
