using System.Threading.Tasks;

namespace Controllers
{
    /// <summary>A screen that can be shown again on the page it was showing.</summary>
    public interface IUICtrl
    {
        Task display(UIDisplayInfo info);
        UIDisplayInfo getCurrentDisplayInfo();
        Task hide();
    }

    /// <summary>The page a screen shows, as its getCurrentDisplayInfo gives it.</summary>
    public abstract class UIDisplayInfo
    {
    }
}
