// Scenes of the saved-content jobs: SavedVideos (GetSavedVideos, PlaySavedVideos, ToggleVideoDeleteMode)
// and Saved3D (GetSaved3DFile, Single3DObject, ShowHide3DViewPanel, Toggle3DDeleteMode, SwipeAndZoom).
// They list what the AR scene wrote to persistentDataPath (savedVideos, saved3D).
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the two saved-content list scenes, which share a spinner, a Delete/Done pair and a
	/// check box per row.
	/// </summary>
	public static class SavedScenes
	{
		static GameObject Spinner()
		{
			// Each call makes a new spinner prefab, and each scene calls it once.
			GameObject spinner = Kit.Prefab("Spinner");
			Kit.Picture(spinner, "Wheel", Kit.Art("spinner"));
			return spinner;
		}

		// The Delete button's label and the Done button; the script flips them with the delete mode.
		static (UILabel, GameObject) DeleteButtons(GameObject parent)
		{
			// Only the label of DeleteButton is returned, while DoneButton comes back as the whole
			// object.
			UILabel label = Kit.Label(Kit.Obj("DeleteButton", parent), "Label", "Delete");
			GameObject done = Kit.Obj("DoneButton", parent, false);
			Kit.Label(done, "Label", "Done");
			return (label, done);
		}

		// A check box wired in the inspector to the row's ClickedToggleButton.
		static GameObject CheckBox(GameObject parent, GameObject receiver) =>
			Kit.Obj("CheckBox", parent, false).Add<UIToggle>(t => { t.eventReceiver = receiver; t.functionName = "ClickedToggleButton"; }).gameObject;

		[Scene("SavedVideos")]
		static void SavedVideos()
		{
			Kit.MainCamera();
			GameObject ui = Kit.Obj("UI Root");
			Kit.Label(ui, "Title", "Saved Videos");
			GameObject noVideo = Kit.Label(ui, "NoVideoText", "No saved videos yet.").gameObject;
			GameObject grid = Kit.Obj("Grid", ui);
			grid.Add<UIGrid>();
			GameObject spinnerHolder = Kit.Obj("SpinnerHolder", ui);
			(UILabel deleteLabel, GameObject done) = DeleteButtons(ui);
			Kit.ErrorDisplay(ui);

			GameObject row = Kit.Prefab("SavedVideo");
			GameObject image = Kit.Obj("VideoImage", row);
			image.Add<UITexture>(t => t.mainTexture = Kit.Art("video thumbnail"));
			// PlaySavedVideos sits on VideoImage rather than on the row root, and its
			// videoPlayObject is that same object.
			image.Add<PlaySavedVideos>(p =>
			{
				p.videoPlayObject = image;
				p.nameLabel = Kit.Label(row, "Name");
				p.Background = Kit.Obj("Background", row, false);
				// The check box's receiver is image, the object carrying PlaySavedVideos, so
				// ClickedToggleButton is aimed there.
				p.CheckBox = CheckBox(row, image);
			});
			Kit.Obj("GetSavedVideos").Add<GetSavedVideos>(g =>
			{
				g.videoPlayPrefab = row;
				g.videoGrid = grid;
				g.waitSpinner = Spinner();
				g.spinnerHolder = spinnerHolder;
				g.noVideoAvailableText = noVideo;
			});
			Kit.Obj("ToggleVideoDeleteMode").Add<ToggleVideoDeleteMode>(t =>
			{
				// Both delete-mode scripts get the same three things: the Delete label, the Done
				// object and the grid of rows.
				t.DeleteModeButton = deleteLabel;
				t.DoneButton = done;
				t.videoGrid = grid;
			});
		}

		[Scene("Saved3D")]
		static void Saved3D()
		{
			Kit.MainCamera();
			GameObject ui = Kit.Obj("UI Root");
			GameObject list = Kit.Obj("ListPanel", ui);
			Kit.Label(list, "Title", "Saved 3D");
			GameObject no3D = Kit.Label(list, "No3DText", "No saved 3D models yet.").gameObject;
			GameObject grid = Kit.Obj("Grid", list);
			grid.Add<UIGrid>();
			GameObject spinnerHolder = Kit.Obj("SpinnerHolder", list);
			(UILabel deleteLabel, GameObject done) = DeleteButtons(list);
			GameObject view = Kit.Obj("ViewPanel", ui, false);
			// Back has only a label here; no script is attached to it.
			Kit.Label(Kit.Obj("Back", view), "Label", "Back");
			Kit.ErrorDisplay(ui);

			GameObject card = Kit.Prefab("Saved3DCard");
			card.Add<Single3DObject>(s =>
			{
				s.threeDTextureObject = Kit.Picture(card, "Picture", Kit.Art("model thumbnail")).gameObject;
				s.nameLabel = Kit.Label(card, "Name");
				s.Background = Kit.Obj("Background", card, false);
				// Here the receiver is the card root, which carries Single3DObject, unlike the
				// video rows.
				s.CheckBox = CheckBox(card, card);
			});
			Kit.Obj("GetSaved3DFile").Add<GetSaved3DFile>(g =>
			{
				g.threeDPrefab = card;
				g.threeDGrid = grid;
				g.waitSpinner = Spinner();
				g.spinnerHolder = spinnerHolder;
				// The 3D list reuses a field named noVideoAvailableText for its empty-list label.
				g.noVideoAvailableText = no3D;
			});
			Kit.Obj("Toggle3DDeleteMode").Add<Toggle3DDeleteMode>(t =>
			{
				t.DeleteModeButton = deleteLabel;
				t.DoneButton = done;
				t.threeDGrid = grid;
			});
			// ViewPanel receives the list panel, and main3DPanel receives the object named
			// ViewPanel.
			Kit.Obj("ShowHide3DViewPanel").Add<ShowHide3DViewPanel>(s =>
			{
				s.ViewPanel = list;
				s.main3DPanel = view;
			});
		}
	}
}
