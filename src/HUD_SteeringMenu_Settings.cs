/*
 * Lays out a full-screen steering-choice menu. CalculateRects stretches the background to the
 * screen, centres a caption and a square home icon in a header band, and places three equal square
 * buttons in a row below the header. Every size goes through CoreSettings.scaleY, so the whole
 * layout scales with screen height only. Start and Update are empty, so the rects keep their
 * inspector values until CalculateRects is called.
 */
using UnityEngine;

public class HUD_SteeringMenu_Settings : HUD_Label
	{
		public Texture2D captionTexture;

		public Rect captionRect;

		public Texture2D backgroundTexture;

		public Rect backgroundTextureRect;

		public Texture2D homeTexture;

		public Rect homeRect;

		protected float horizontalMargin;

		protected float verticalMargin;

		public Texture2D button1Texture;

		public Texture2D button2Texture;

		public Texture2D button3Texture;

		public Rect button1Rect;

		public Rect button2Rect;

		public Rect button3Rect;

		public bool visible = true;

		private float topMargin;

		private void Start()
		{
		}

		private void Update()
		{
		}

		protected void CalculateRects()
		{
			this.backgroundTextureRect.width = Screen.width;
			this.backgroundTextureRect.height = Screen.height;
			this.horizontalMargin = CoreSettings.scaleY(35f);
			this.verticalMargin = CoreSettings.scaleY(35f);
			float headerHeight = CoreSettings.scaleY(225f);
			// Both the caption and the home icon are centred inside the header band of height
			// headerHeight.
			this.captionRect = new Rect(Screen.width / 2f - CoreSettings.scaleY(799.2f) / 2f, headerHeight / 2f - CoreSettings.scaleY(72f) / 2f, CoreSettings.scaleY(799.2f), CoreSettings.scaleY(72f));
			this.homeRect = new Rect(headerHeight / 2f - CoreSettings.scaleY(140f) / 2f, headerHeight / 2f - CoreSettings.scaleY(140f) / 2f, CoreSettings.scaleY(140f), CoreSettings.scaleY(140f));
			this.topMargin = headerHeight;
			float buttonSpacing = CoreSettings.scaleY(80f);
			float centerX = Screen.width / 2;
			// Centres the button row vertically in the space between the header and the bottom of
			// the screen.
			float buttonY = this.topMargin + (Screen.height - this.topMargin) / 2f - CoreSettings.scaleY(420f) / 2f;
			float buttonSize = CoreSettings.scaleY(420f);
			// With button size b and spacing s, button1 starts at centerX - 1.5b - s, button2 at
			// centerX - 0.5b and button3 at centerX + 0.5b + s, so both gaps equal s and the row
			// is symmetric about centerX.
			this.button1Rect = new Rect(centerX - buttonSize - buttonSize / 2f - buttonSpacing, buttonY, buttonSize, buttonSize);
			this.button2Rect = new Rect(centerX - buttonSize / 2f, buttonY, buttonSize, buttonSize);
			this.button3Rect = new Rect(centerX + buttonSize / 2f + buttonSpacing, buttonY, buttonSize, buttonSize);
		}
	}
