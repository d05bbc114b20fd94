// Stand-in for the HTML renderer plugin: draws nothing and keeps the HTML it is given as its text.
namespace IGensoukyo
{
    public class HTMLRenderer : UnityEngine.UI.Text
    {
        public string Html { get => text; set => text = value; }
    }
}
