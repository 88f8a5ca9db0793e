// Stand-in for the Unity engine's UI module: only the Text that CarsActivation writes to.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}
}
