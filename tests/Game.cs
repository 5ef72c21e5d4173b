// テストの足場：シングルトンを作り直し、ローカルのサーバーの代役に向けてゲームを起動し、キーとフレームを進める
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using game_melrolix;
using main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	public class Game : IDisposable
	{
		/// <summary>
		/// Key bits passed to Canvas.KeyClick; the tests use low bits such as 1 &lt;&lt; 3 for
		/// digit keys.
		/// </summary>
		public const int LEFT = 1 << 16, UP = 1 << 17, RIGHT = 1 << 18, DOWN = 1 << 19, ENTER = 1 << 20, SOFT1 = 1 << 21, SOFT2 = 1 << 22;

		public readonly string save_ = Path.Combine(Path.GetTempPath(), "kaiten-test-" + Guid.NewGuid().ToString("N"));
		public server.GameServer server_;
		public MainApp app_;
		/// <summary>
		/// Collects everything the game writes to Console, where tests look for sound and share log
		/// lines.
		/// </summary>
		public StringWriter out_ = new StringWriter();
		private readonly TextWriter oldOut_ = Console.Out;

		/// <summary>
		/// サーバーの代役を立ち上げる（server を渡せばそのアドレスを使う）
		/// </summary>
		public Game(int newest = -1, long[] held = null, string server = null)
		{
			// Environment variables and Console.Out are process-wide, and the assembly attribute
			// above keeps tests from running in parallel over them.
			Environment.SetEnvironmentVariable("KAITEN_SAVE_DIR", save_);
			if (server == null)
			{
				// A negative newest makes the server report AppData.APPLI_VERSION, and held
				// defaults to two zeros.
				server_ = new server.GameServer(Path.Combine(AppContext.BaseDirectory, "data"), newest < 0 ? AppData.APPLI_VERSION : newest, held ?? new long[2]);
				server_.Start();
				server = server_.address_;
			}
			Environment.SetEnvironmentVariable("KAITEN_SERVER", server);
			Console.SetOut(out_);
		}

		/// <summary>
		/// 新しいプロセスのようにシングルトンを捨てて起動し、最初のフレームを描く
		/// </summary>
		public Game Start()
		{
			foreach (Assembly a in new[] { typeof(AppData).Assembly, typeof(FormBase).Assembly })
			{
				// Generic type definitions are skipped because their static fields cannot be set
				// without concrete type arguments.
				foreach (Type t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition))
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
					{
						// Every static field named instance or instance_ in both assemblies is set
						// to null; literal constants are skipped because they cannot be assigned.
						if ((f.Name == "instance" || f.Name == "instance_") && !f.IsLiteral) f.SetValue(null, null);
					}
				}
			}
			app_ = new MainApp();
			app_.Start();
			app_.Frame();
			return this;
		}

		/// <summary>
		/// 最前面が T になるまでフレームを進める
		/// </summary>
		public T WaitFor<T>(int maxFrames = 400) where T : FormBase
		{
			// Stops as soon as T is on top. If maxFrames pass without it, the assertion below
			// fails the test.
			for (int i = 0; i < maxFrames && !(Top() is T); i++) app_.Frame();
			Assert.IsType<T>(Top());
			return (T)Top();
		}

		public FormBase Top()
		{
			return FormManager.GetInstance().GetTopForm();
		}

		/// <summary>
		/// キーを frames フレーム押して離す
		/// </summary>
		public Game Press(int key, int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				// The key is clicked again on every frame, so holding a key is simulated as
				// repeated clicks.
				Canvas.GetInstance().KeyClick(key);
				app_.Frame();
			}
			// One extra frame after the last click, so a press of n frames advances n + 1 frames.
			return Frames(1);
		}

		public Game Frames(int n)
		{
			for (int i = 0; i < n; i++) app_.Frame();
			return this;
		}

		public string Screen()
		{
			return string.Join("\n", app_.GetGraphics().GetTexts());
		}

		/// <summary>
		/// タイトルから新しいゲームを始める
		/// </summary>
		public TestForm NewGame()
		{
			Start().WaitFor<TitleForm>();
			Press(ENTER);
			// With a save present, Enter opens the save and load menu, whose third row starts a
			// new game.
			if (Top() is SubForm)
			{
				// はじめから → 「消えてしまいます」は いいえ が初期選択なので はい へ
				Press(DOWN).Press(DOWN).Press(ENTER);
				Press(UP).Press(ENTER);
			}
			// Only five frames are allowed for the game screen to appear after the last press.
			return WaitFor<TestForm>(5);
		}

		/// <summary>
		/// ゲーム画面から 建設一覧 → 店舗 → right 回右の店 → カーソルの位置に建て、建設モードを出る
		/// </summary>
		public Tenant BuildShop(int right = 0)
		{
			Press(SOFT1).Press(ENTER);
			CloseTalks();
			Press(DOWN);
			for (int i = 0; i < right; i++) Press(RIGHT);
			Press(ENTER).Press(ENTER).Press(SOFT2);
			int[] adr = Camera.GetInstance().cursor_address;
			// Returns the tenant whose origin cell is at the cursor, where the shop was just
			// placed.
			return Map.GetInstance().GetOrigin(adr[0], adr[1]);
		}

		/// <summary>
		/// 最前面の会話の最初のページ
		/// </summary>
		public string Talk()
		{
			// A top SubForm of type 0 is read as a talk; any other top form gives null.
			return Top() is SubForm sf && sf.type_ == 0 ? Get<string[]>(sf, "textAry_")[0] : null;
		}

		/// <summary>
		/// 手前の会話を決定で閉じる
		/// </summary>
		public Game CloseTalks(int maxPresses = 20)
		{
			// Stops after maxPresses, so a talk that never closes cannot hang the test.
			for (int i = 0; i < maxPresses && Top() is SubForm sf && sf.type_ == 0; i++) Press(ENTER);
			return this;
		}

		/// <summary>
		/// 会話などを決定で閉じてゲーム画面に戻る
		/// </summary>
		public TestForm CloseWindows(int maxPresses = 20)
		{
			for (int i = 0; i < maxPresses && !(Top() is TestForm); i++) Press(ENTER);
			return WaitFor<TestForm>(1);
		}

		/// <summary>
		/// テストから見えない（internal / private）フィールドを読む
		/// </summary>
		public static T Get<T>(object o, string field)
		{
			// Walks up the base types because GetField with these flags does not return private
			// fields declared on a base class.
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return (T)f.GetValue(o);
			}
			throw new ArgumentException(field);
		}

		public void Dispose()
		{
			Console.SetOut(oldOut_);
			if (server_ != null) server_.Stop();
			try
			{
				// Deletes recursively. Any error is swallowed so that cleanup cannot fail a test.
				Directory.Delete(save_, true);
			}
			catch (Exception)
			{
			}
		}
	}
}
