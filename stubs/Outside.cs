// Stand-ins for the outside packages that the game uses, written for this project: the ad service
// (it shows nothing and writes that an ad was shown) and the skybox package's singleton and cycle
// manager (it holds the index of the sky that the scene shows; it draws no sky).
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() => Engine.Say("ad", "an ad was shown");
    }
}

namespace Borodar.FarlandSkies.Core.Helpers
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance { get; private set; }

        protected void Awake()
        {
            Instance = this as T;
        }
    }
}

namespace Borodar.FarlandSkies.NebulaOne
{
    using Borodar.FarlandSkies.Core.Helpers;

    public class SkyboxCycleManager : Singleton<SkyboxCycleManager>
    {
        /// <summary>The index (0 to 11) of the sky that the scene shows.</summary>
        public int SkyNebulaPickerNumber;
    }
}
