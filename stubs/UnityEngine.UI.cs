// Stand-in for Unity's UI controls, scene manager and store products: the values they hold.
// Fading belongs to the renderer and does nothing here; loading a scene only records and prints its name.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public float fillAmount = 1f; }
    public class InputField : Behaviour { public string text = ""; }
    public class Toggle : Behaviour { public bool isOn; }
    public class Slider : Behaviour { public float value; }
    public class Dropdown : Behaviour { public int value; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string requested;

        public static void LoadSceneAsync(string sceneName)
        {
            requested = sceneName;
            Debug.Log("Loading scene " + sceneName);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public string id;
        public bool hasReceipt;
    }

    public class ProductCollection
    {
        readonly Product[] all;

        public ProductCollection(params Product[] all) { this.all = all; }

        public Product WithID(string id) => System.Array.Find(all, p => p.id == id);
    }

    public class StoreController
    {
        public ProductCollection products;
    }
}
