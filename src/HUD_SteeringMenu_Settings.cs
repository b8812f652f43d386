using System;
using Object = UnityEngine.Object;

public class HUD_SteeringMenu_Settings : HUD_Label
	{
		public UnityEngine.Texture2D captionTexture;

		public UnityEngine.Rect captionRect;

		public UnityEngine.Texture2D backgroundTexture;

		public UnityEngine.Rect backgroundTextureRect;

		public UnityEngine.Texture2D homeTexture;

		public UnityEngine.Rect homeRect;

		protected float horizontalMargin;

		protected float verticalMargin;

		public UnityEngine.Texture2D button1Texture;

		public UnityEngine.Texture2D button2Texture;

		public UnityEngine.Texture2D button3Texture;

		public UnityEngine.Rect button1Rect;

		public UnityEngine.Rect button2Rect;

		public UnityEngine.Rect button3Rect;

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
			this.backgroundTextureRect.width = (float) UnityEngine.Screen.width;
			this.backgroundTextureRect.height = (float) UnityEngine.Screen.height;
			this.horizontalMargin = CoreSettings.scaleY(35f);
			this.verticalMargin = CoreSettings.scaleY(35f);
			float headerHeight = CoreSettings.scaleY(225f);
			this.captionRect = new UnityEngine.Rect((float) UnityEngine.Screen.width / 2f - CoreSettings.scaleY(799.2f) / 2f, headerHeight / 2f - CoreSettings.scaleY(72f) / 2f, CoreSettings.scaleY(799.2f), CoreSettings.scaleY(72f));
			this.homeRect = new UnityEngine.Rect(headerHeight / 2f - CoreSettings.scaleY(140f) / 2f, headerHeight / 2f - CoreSettings.scaleY(140f) / 2f, CoreSettings.scaleY(140f), CoreSettings.scaleY(140f));
			this.topMargin = headerHeight;
			float buttonSpacing = CoreSettings.scaleY(80f);
			float centerX = UnityEngine.Screen.width / 2;
			float buttonY = this.topMargin + ((float) UnityEngine.Screen.height - this.topMargin) / 2f - CoreSettings.scaleY(420f) / 2f;
			float buttonSize = CoreSettings.scaleY(420f);
			this.button1Rect = new UnityEngine.Rect(centerX - CoreSettings.scaleY(420f) - CoreSettings.scaleY(420f) / 2f - buttonSpacing, buttonY, buttonSize, buttonSize);
			this.button2Rect = new UnityEngine.Rect(centerX - CoreSettings.scaleY(420f) / 2f, buttonY, buttonSize, buttonSize);
			this.button3Rect = new UnityEngine.Rect(centerX + CoreSettings.scaleY(420f) / 2f + buttonSpacing, buttonY, buttonSize, buttonSize);
		}
	}
