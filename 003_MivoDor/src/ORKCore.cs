using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The core: holds the project data and the security handler, raises the frame, GUI and scene
	/// events through its handler component and keeps the GUI matrices.
	/// </summary>
	public class ORKCore
	{
		private static ORKCore instance;

		private static DataHandler data;

		private static SecurityHandler securityHandler;

		private GameObject gameObject;

		private ORKHandler handler;

		private TypeHandler typeHandler;

		private float guiTimeDelta = 0;

		private Vector2 defaultScreenSize = new Vector2(1280, 720);

		private UIMatrix uiMatrix;

		private Matrix4x4 fullScreenMatrix = Matrix4x4.identity;

		private Matrix4x4 fullScreenRevertMatrix = Matrix4x4.identity;

		private Vector3 realScale = Vector3.one;

		private Notify tickHandler;

		private Notify guiTickHandler;

		private Notify sceneLoadedHandler;

		private NotifyString sceneNameLoadedHandler;

		private Notify screenSizeChangedHandler;

		private ORKCore()
		{
		}

		/// <summary>
		/// The core instance, created on first use.
		/// </summary>
		public static ORKCore Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new ORKCore();
				}
				return instance;
			}
		}

		/// <summary>
		/// The project data: the settings of the loaded project.
		/// </summary>
		public static DataHandler Data
		{
			get { return data; }
		}

		/// <summary>
		/// The security handler used for save game data.
		/// </summary>
		public static SecurityHandler SecurityHandler
		{
			get { return securityHandler; }
		}

		/// <summary>
		/// Loads the project into the settings of the given types.
		/// </summary>
		/// <param name="project">The project asset, null for empty settings.</param>
		/// <param name="securityHandler">The security handler for save game data.</param>
		/// <param name="types">The settings types, created with the project in this order.</param>
		public static void Initialize(ORKProjectAsset project, SecurityHandler securityHandler, params Type[] types)
		{
			ORKCore.securityHandler = securityHandler;
			ORKCore.data = new DataHandler(types);
			ORKCore.data.SetProject(project);
		}

		/// <summary>
		/// Sets the default screen size and creates the default GUI matrix and the full screen matrices.
		/// </summary>
		public static void InitializeMatrix(Vector2 defaultScreen, Vector4 padding, GUIScaleMode scaleMode, TextAnchor anchor)
		{
			Instance.defaultScreenSize = defaultScreen;
			Instance.uiMatrix = new UIMatrix(padding, scaleMode, anchor);
			Instance.CreateMatrices();
		}

		#region Events
		/// <summary>
		/// Called every frame.
		/// </summary>
		public event Notify Tick
		{
			add { this.tickHandler += value; }
			remove { this.tickHandler -= value; }
		}

		/// <summary>
		/// Called every GUI call.
		/// </summary>
		public event Notify GUITick
		{
			add { this.guiTickHandler += value; }
			remove { this.guiTickHandler -= value; }
		}

		/// <summary>
		/// Called when a scene was loaded (replacing the open scenes).
		/// </summary>
		public event Notify SceneLoaded
		{
			add { this.sceneLoadedHandler += value; }
			remove { this.sceneLoadedHandler -= value; }
		}

		/// <summary>
		/// Called with the scene's name when any scene was loaded.
		/// </summary>
		public event NotifyString SceneNameLoaded
		{
			add { this.sceneNameLoadedHandler += value; }
			remove { this.sceneNameLoadedHandler -= value; }
		}

		/// <summary>
		/// Called after the screen size changed and the matrices were created again.
		/// </summary>
		public event Notify ScreenSizeChanged
		{
			add { this.screenSizeChangedHandler += value; }
			remove { this.screenSizeChangedHandler -= value; }
		}

		/// <summary>
		/// Runs the frame tick. Called by the handler component.
		/// </summary>
		public void CallTick()
		{
			this.guiTimeDelta = Time.unscaledDeltaTime;
			if(this.tickHandler != null)
			{
				this.tickHandler();
			}
		}

		/// <summary>
		/// Runs the GUI tick. Called by the handler component.
		/// </summary>
		public void CallGUITick()
		{
			if(this.guiTickHandler != null)
			{
				this.guiTickHandler();
			}
		}

		/// <summary>
		/// Notifies about a loaded scene. Called by the handler component.
		/// </summary>
		/// <param name="sceneName">The name of the loaded scene.</param>
		/// <param name="single">The scene replaced the open scenes.</param>
		public void CallSceneLoaded(string sceneName, bool single)
		{
			if(single && this.sceneLoadedHandler != null)
			{
				this.sceneLoadedHandler();
			}
			if(this.sceneNameLoadedHandler != null)
			{
				this.sceneNameLoadedHandler(sceneName);
			}
		}

		/// <summary>
		/// Creates the matrices again for the new screen size. Called by the handler component.
		/// </summary>
		public void CallScreenSizeChanged()
		{
			this.CreateMatrices();
			if(this.screenSizeChangedHandler != null)
			{
				this.screenSizeChangedHandler();
			}
		}
		#endregion

		#region Objects
		/// <summary>
		/// The game object of the core, kept across scenes; holds the handler component.
		/// </summary>
		public GameObject GameObject
		{
			get
			{
				if(this.gameObject == null)
				{
					this.gameObject = new GameObject("_ORK");
					if(Application.isPlaying)
					{
						UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
					}
					this.handler = this.gameObject.AddComponent<ORKHandler>();
				}
				return this.gameObject;
			}
		}

		/// <summary>
		/// The handler component that drives the ticks and runs coroutines.
		/// </summary>
		public ORKHandler Handler
		{
			get
			{
				if(this.handler == null)
				{
					this.handler = ComponentHelper.Get<ORKHandler>(this.GameObject);
				}
				return this.handler;
			}
		}

		/// <summary>
		/// Finds types by name.
		/// </summary>
		public TypeHandler TypeHandler
		{
			get
			{
				if(this.typeHandler == null)
				{
					this.typeHandler = new TypeHandler();
				}
				return this.typeHandler;
			}
		}

		/// <summary>
		/// The unscaled time since the last frame.
		/// </summary>
		public float GUITimeDelta
		{
			get { return this.guiTimeDelta; }
		}
		#endregion

		#region Matrix
		/// <summary>
		/// The default screen size the GUI is set up for.
		/// </summary>
		public Vector2 DefaultScreenSize
		{
			get { return this.defaultScreenSize; }
		}

		/// <summary>
		/// The default GUI matrix.
		/// </summary>
		public UIMatrix UIMatrix
		{
			get
			{
				if(this.uiMatrix == null)
				{
					this.uiMatrix = new UIMatrix(Vector4.zero, GUIScaleMode.StretchToFill, TextAnchor.UpperLeft);
					this.CreateMatrices();
				}
				return this.uiMatrix;
			}
		}

		/// <summary>
		/// The matrix stretching the default screen to the full screen.
		/// </summary>
		public Matrix4x4 FullScreenMatrix
		{
			get { return this.fullScreenMatrix; }
		}

		/// <summary>
		/// The inverse of the full screen matrix.
		/// </summary>
		public Matrix4x4 FullScreenRevertMatrix
		{
			get { return this.fullScreenRevertMatrix; }
		}

		/// <summary>
		/// The scale from the default screen to the full screen.
		/// </summary>
		public Vector3 RealScale
		{
			get { return this.realScale; }
		}

		private void CreateMatrices()
		{
			this.realScale = new Vector3(
				this.defaultScreenSize.x > 0 ? Screen.width / this.defaultScreenSize.x : 1,
				this.defaultScreenSize.y > 0 ? Screen.height / this.defaultScreenSize.y : 1, 1);
			this.fullScreenMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, this.realScale);
			this.fullScreenRevertMatrix = this.fullScreenMatrix.inverse;
			if(this.uiMatrix != null)
			{
				this.uiMatrix.CreateMatrix();
			}
		}
		#endregion
	}
}
