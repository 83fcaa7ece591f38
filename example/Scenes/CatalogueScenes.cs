// Scene of the client catalogue job: ScrollView (GetClientCatalogue, ClientCatalogueSelection).
// The catalogue URL comes from GlobalVariableInterScene, kept since Splash.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the ScrollView scene: GetClientCatalogue gets the grid, the spinner and the
	/// ClientEntry template, and each entry's ClientCatalogueSelection holds its own name label,
	/// logo and loading label.
	/// </summary>
	public static class CatalogueScenes
	{
		[Scene("ScrollView")]
		static void ScrollView()
		{
			Kit.GlobalVariables();
			Kit.MainCamera();
			GameObject ui = Kit.Obj("UI Root");
			Kit.Picture(ui, "Background", Kit.Art("catalogue background"));
			GameObject grid = Kit.Obj("Grid", ui);
			grid.Add<UIGrid>();
			GameObject spinnerHolder = Kit.Obj("SpinnerHolder", ui);
			Kit.ErrorDisplay(ui);

			// One spinner prefab is shared by the entry template and GetClientCatalogue.
			GameObject spinner = Kit.Prefab("Spinner");
			Kit.Picture(spinner, "Wheel", Kit.Art("spinner"));
			GameObject entry = Kit.Prefab("ClientEntry");
			entry.Add<ClientCatalogueSelection>(c =>
			{
				c.clientNameObj = Kit.Label(entry, "Name");
				// clientLogoObj and Loadinglabel take the GameObjects of the created picture and
				// label, while clientNameObj takes the UILabel itself.
				c.clientLogoObj = Kit.Picture(entry, "Logo", Kit.Art("logo placeholder")).gameObject;
				c.Loadinglabel = Kit.Label(entry, "Loading", "Loading...").gameObject;
				c.waitSpinner = spinner;
			});
			Kit.Obj("GetClientCatalogue").Add<GetClientCatalogue>(g =>
			{
				g.clientCatloguePrefab = entry;
				g.CLientGrid = grid;
				g.waitSpinner = spinner;
				g.spinnerHolder = spinnerHolder;
			});
		}
	}
}
