/*
 * Holds the app-wide state behind a lazily created singleton: the system and game SaveData, the
 * loaded data tables, the two main forms and the sound resources. It also provides helpers shared
 * by the forms for soft-key tests, event popups, sound volume and simple window and number
 * drawing. Saving writes the game SaveData, a length-prefixed block from PlayerData, Camera and
 * Map, and the area task fields into one half of record 1 of store 0; LoadGame reads them back in
 * the same order. Server calls run synchronously over one shared HttpClient, record failures in
 * httpError_ and throw IOException.
 */
using System;
using System.IO;
using System.Net.Http;
using java.io;
using java.lang;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using data_melrolix;
using form;
using game_melrolix;

namespace main
{
	/// <summary>
	/// アプリ全体で共有するデータ（シングルトン）
	/// </summary>
	public class AppData
	{
		public static int APPLI_VERSION = 120;
		public static int[] BGM = { 0, 1, 2, 3, 4, 5 };
		public static int[] SE = { 6, 7, 8, 9, 10, 11, 12, 13 };
		// レコードストアごとのファイル名（[1][8] はアプリに同梱のサウンド）
		public static string[][] RSFILENAMESS = {
			new string[] { "system", "game" },
			new string[] { "g00.dat", "com.dat", "com2.dat", "human.dat", "event.dat", "area.dat", "sale.dat", "title.dat", "sound.dat" }
		};
		public static string SITE_URL = GameDefines.URL_SITE;
		public static string VERSIONUP_URL = GameDefines.URL_SITE + "update";
		/// <summary>
		/// The index in softLabels_ of the back label. TestForm uses it both to set and to detect
		/// the back key.
		/// </summary>
		public static int SLABEL_BACK = 3;
		/// <summary>
		/// Built by MakeSoftLabels when the type is initialised. Unset entries are empty, and
		/// IsPushSoftLabel never matches them.
		/// </summary>
		public static string[] softLabels_ = MakeSoftLabels();
		// ダウンロードしてレコードストア1に入れるファイル
		public static string[] strDatFileName_ = { "g00.dat", "com.dat", "com2.dat", "human.dat", "event.dat", "area.dat", "sale.dat", "title.dat" };
		public static string[] talks_;

		// ゲームセーブのスロット（レコード1を本体とバックアップで半分ずつ）
		private const int SLOT_SIZE = 74240;

		public ResourceManager resCom_;
		public ResourceManager resCom2_;
		public ResourceManager resHuman_;
		public ResourceManager resEvent_;
		public ResourceManager resArea_;
		public ResourceManager resSale_;
		public ResourceManager resSound_;

		// システムセーブ ints:[0]版 [1]ﾀﾞｳﾝﾛｰﾄﾞ済み(bit1) [2]ﾀﾞｳﾝﾛｰﾄﾞ進捗 [3]BGM [4]SE [5]認証まで [11]ｸﾘｱ済み [13]画面の向き [14]通貨
		//   lngs:[0]最高ｸﾘｱﾎﾟｲﾝﾄ [1]通信のｸﾘｱﾎﾟｲﾝﾄ [2]最高資金 [3]通信の資金  strs:[0][1]ﾊｲｽｺｱの説明 [2]ﾕｰｻﾞｰID  bins:[0]ﾓﾃﾞﾙ [1]極ﾌﾛｱ [2]客
		public SaveData sysSave_;
		// ゲームセーブ ints:[1]年 [2]月 [3]週 [4]週内の時間 [7]ﾁｭｰﾄﾘｱﾙ [10]画質 [11]速度 [12]ｸﾘｱ  lngs:[0]資金(万円)  strs:[0]店名
		public SaveData save_;

		public ChipModel[] chipModels_K_;
		public Service[] service;
		public SpFloor[] spFloor;
		public ApartArea[] apart_area;
		public ApartProject2[] apart_project2;
		public Customer[] customer;
		public CustomerComment[] customer_comment;
		public Clerk[] clerk;
		public RankingEva[] ranking_eva;
		public EventData[] eventData_;
		public string[] manualTexts_;
		public int[] newsTypes_;
		public string[] newsTitles_;
		public string[] newsTexts_;
		public string[] eventMsgs_;

		public TestForm frmTest_;
		public TitleForm frmTitle_;

		public int offYear_;
		public int offMonth_;
		public int offWeek_;
		public int offMoney_;
		public int offSeason_;

		private static AppData instance;
		/// <summary>
		/// Shared by all requests, with a 10 second timeout. Request blocks on it until a response
		/// arrives or the call fails.
		/// </summary>
		private static HttpClient http_ = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private string httpError_;

		/// <summary>
		/// The system save defaults are built before the forms are created.
		/// </summary>
		private AppData()
		{
			InitSystemSaveData();
			save_ = new SaveData(16, 4, 4, 0);
			frmTitle_ = new TitleForm();
			frmTest_ = new TestForm();
		}

		public static AppData GetInstance()
		{
			if (instance == null) instance = new AppData();
			return instance;
		}

		private static string[] MakeSoftLabels()
		{
			// Every entry starts empty; only the indices named below get text.
			string[] labels = new string[58];
			for (int i = 0; i < labels.Length; i++) labels[i] = string.Empty;
			labels[1] = "ﾒﾆｭｰ";
			labels[2] = "決定";
			labels[3] = "戻る";
			labels[7] = "ｾｰﾌﾞ";
			labels[19] = "HP";
			labels[44] = "切替";
			labels[50] = "外す";
			labels[51] = "説明";
			labels[52] = "詳細";
			labels[56] = "導入";
			labels[57] = "停止";
			return labels;
		}

		//------- 数値 -------
		public static int ClampMax(int v, int max)
		{
			return v > max ? max : v;
		}

		public static int ClampMin(int v, int min)
		{
			return v < min ? min : v;
		}

		public static string CommaSeparate(long v)
		{
			return MyFormBase.Unit(v, true);
		}

		public void SubMoney(int v)
		{
			// Build and Move compare the cost against lngs[0] before calling this. The method
			// itself does not stop the balance going below zero.
			save_.lngs[0] -= v;
		}

		public long GetHighScore()
		{
			return sysSave_.lngs[0];
		}

		public long GetNetHighScore()
		{
			return sysSave_.lngs[1];
		}

		public long GetMoneyHighScore()
		{
			return sysSave_.lngs[2];
		}

		public long GetMoneyNetHighScore()
		{
			return sysSave_.lngs[3];
		}

		/// <summary>
		/// 一覧の各要素をそのIDの位置に並べ直す（kind 0:ChipModel 1:EventData）
		/// </summary>
		public object[] AdjustDataList(object[] list, int kind)
		{
			// Sizes the result by the largest id. Ids {2, 0, 5} give length 6 with nulls at 1, 3
			// and 4. An empty list gives length 0, and for a repeated id the later element is
			// kept.
			int max = -1;
			foreach (object o in list) max = System.Math.Max(max, DataId(o, kind));
			// Created with the source element type, so the result can be cast back to the original
			// array type, such as ChipModel[].
			object[] result = (object[])Array.CreateInstance(list.GetType().GetElementType(), max + 1);
			foreach (object o in list) result[DataId(o, kind)] = o;
			return result;
		}

		private static int DataId(object o, int kind)
		{
			// Any kind other than 0 is treated as EventData.
			return kind == 0 ? ((ChipModel)o).id_ : ((EventData)o).id_;
		}

		//------- フォーム -------
		public bool IsTopForm(FormBase f)
		{
			return FormManager.GetInstance().GetTopForm() == f;
		}

		/// <summary>
		/// 表示中のソフトキーに label の文字があり、そのキーが押されたか
		/// </summary>
		public bool IsPushSoftLabel(int label)
		{
			// Matches by text. A press counts when the pressed soft key on the top form currently
			// shows the same text as softLabels_[label].
			FormBase top = FormManager.GetInstance().GetTopForm();
			string text = softLabels_[label];
			if (top == null || string.IsNullOrEmpty(text)) return false;
			Canvas canvas = Canvas.GetInstance();
			return (canvas.CheckKeyPulse(Canvas.KEY_SOFT1) && text == top.GetSoftLabel(0))
				|| (canvas.CheckKeyPulse(Canvas.KEY_SOFT2) && text == top.GetSoftLabel(1));
		}

		/// <summary>
		/// ソフトキーか、key が押されたか
		/// </summary>
		public bool IsPushSoftLabel(int label, int key)
		{
			// The key check needs no soft label, so it fires even when the label is not shown.
			return IsPushSoftLabel(label) || Canvas.GetInstance().CheckKeyPulse(key);
		}

		/// <summary>
		/// メニューのフォームを全部閉じる
		/// </summary>
		public bool RemoveAllMenuForms()
		{
			FormManager fm = FormManager.GetInstance();
			// Walks from the last form down to the first, popping only the SubForms that report
			// IsMenu.
			for (int i = fm.GetFormCount() - 1; i >= 0; i--)
			{
				SubForm sf = fm.GetForm(i) as SubForm;
				if (sf != null && sf.IsMenu()) sf.Pop();
			}
			return true;
		}

		/// <summary>
		/// イベント画面を開く（arg はタブ区切りで &lt;0&gt;.. に入る）
		/// </summary>
		public void ExecEvent(int id, string arg)
		{
			ExecEvent(id, arg, null);
		}

		public void ExecEvent(int id, string arg, SubForm parent)
		{
			// Makes one popup page per message of the event. Each page gets the event's kind and
			// its message with arg substituted into the placeholders.
			EventData ev = eventData_[id];
			SubForm sf = new SubForm(9);
			sf.eventIds_ = new int[ev.msgs_.Length];
			sf.eventTexts_ = new string[ev.msgs_.Length];
			for (int i = 0; i < ev.msgs_.Length; i++)
			{
				sf.eventIds_[i] = ev.kind_;
				sf.eventTexts_[i] = StringUtil.Replace(eventMsgs_[ev.msgs_[i]], arg == null ? string.Empty : arg);
			}
			// Without a parent, the popup is pushed onto the game form.
			if (parent != null) parent.Push(sf);
			else frmTest_.Push(sf);
		}

		//------- サウンド -------
		public void PlayBgm(int id)
		{
			Play(BGM[id]);
		}

		public void PlayJingle(int id)
		{
			Play(BGM[id]);
		}

		public void PlaySe(int id)
		{
			Play(SE[id]);
		}

		/// <summary>
		/// BGMを小さくして効果音を鳴らす
		/// </summary>
		public void PriPlaySe_downBgmVolume(int id)
		{
			SoundPlayer sound = SoundPlayer.GetInstance();
			// Halves the music volume: level 3 gives 153 normally and 76 here. SetBgmVolume
			// restores it.
			sound.SetVolume(0, sysSave_.ints[3] * 51 / 2);
			sound.ReflectVolumeAndMute();
			PlaySe(id);
		}

		/// <summary>
		/// 設定の音量に戻す
		/// </summary>
		public void SetBgmVolume()
		{
			SoundPlayer sound = SoundPlayer.GetInstance();
			// Levels 0 to 5 map to 0 to 255 in steps of 51, and level 0 also mutes the channel.
			sound.SetVolume(0, sysSave_.ints[3] * 51);
			sound.SetMute(0, sysSave_.ints[3] == 0);
			sound.SetVolume(1, sysSave_.ints[4] * 51);
			sound.SetMute(1, sysSave_.ints[4] == 0);
			sound.ReflectVolumeAndMute();
		}

		private void Play(int index)
		{
			// Nothing plays until resSound_ has been loaded.
			if (resSound_ != null) SoundPlayer.GetInstance().Play(resSound_.sound[index]);
		}

		//------- 描画 -------
		public void DrawWindow(Graphics g, int w, int h, int type, string title)
		{
			g.SetColor(Graphics.GetColorOfRGB(231, 245, 255));
			// Centred on (120, 120), the middle of the 240 by 240 view.
			g.FillRect(120 - w / 2, 120 - h / 2, w, h);
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.DrawRect(120 - w / 2, 120 - h / 2, w, h);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(title, 120, 120 - h / 2 + 2, 2);
		}

		public void DrawBox(Graphics g, int l, int t, int r, int b)
		{
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(l, t, r - l, b - t);
			g.SetColor(Graphics.GetColorOfRGB(130, 184, 217));
			g.DrawRect(l, t, r - l, b - t);
		}

		public void DrawBox2(Graphics g, int l, int t, int r, int b, int type)
		{
			DrawBox(g, l, t, r, b);
		}

		public static void DrawRect3(Graphics g, int x, int y, int w, int h)
		{
			g.DrawRect(x, y, w, h);
		}

		public void DrawVerticalScroll2(Graphics g, int x, int y, int w, int h, int value, int max, int disp)
		{
			g.SetColor(Graphics.GetColorOfRGB(187, 229, 242));
			g.FillRect(x, y, w, h);
			// Example: h 100, max 9 and disp 5 give a bar 50 high, and value 9 places it at 50,
			// the bottom. When everything fits, the bar fills the track, and max 0 keeps it at the
			// top.
			int barH = max + 1 <= disp ? h : h * disp / (max + 1);
			int barY = max <= 0 ? 0 : (h - barH) * value / max;
			g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
			g.FillRect(x, y + barY, w, barH);
		}

		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image img, int frame)
		{
			seb.DrawFrame(g, x, y, new Image[] { img }, frame, -1);
		}

		public void DrawNumImage(Graphics g, int font, int value, int x, int y, int a, int b)
		{
			g.DrawString(JString.ValueOf(value), x, y, b);
		}

		public void DrawNumImage(Graphics g, int font, string pre, int value, string post, int x, int y, int a, int b)
		{
			g.DrawString(pre + value + post, x, y, b);
		}

		public void DrawNumImageComma(Graphics g, int font, long value, int x, int y, int a, int b)
		{
			g.DrawString(CommaSeparate(value), x, y, b);
		}

		public void DrawMoneyNumImage(Graphics g, int font, int value, int x, int y, int a, int b)
		{
			g.DrawString(MyFormBase.YEN("万円", value), x, y, b);
		}

		public void DrawMoneyNumImageComma(Graphics g, int font, long value, int x, int y, int a, int b)
		{
			g.DrawString(MyFormBase.YEN("万円", value), x, y, b);
		}

		/// <summary>
		/// x1〜x2 を n 等分した index 番目の {左, 右}
		/// </summary>
		public int[] GetEvenlyDivisionArea(int x1, int x2, int n, int index, int margin)
		{
			// Example: 0 to 240 in 3 parts, index 1, margin 4 gives {84, 156}.
			return new int[] { x1 + (x2 - x1) * index / n + margin, x1 + (x2 - x1) * (index + 1) / n - margin };
		}

		//------- セーブ -------
		public bool LoadSystem()
		{
			try
			{
				// Any read failure, including a missing record, is reported as false instead of
				// being thrown.
				return sysSave_.Read(new BinaryReader(new MemoryStream(RecordStore.ReadRecord(0, 0))));
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		public void InitSystemSaveData()
		{
			sysSave_ = new SaveData(16, 4, 4, 3);
			// Music and sound-effect volume both start at level 3.
			sysSave_.ints[3] = 3;
			sysSave_.ints[4] = 3;
			sysSave_.bins[0] = new byte[256];
			sysSave_.bins[1] = new byte[256];
		}

		public void SaveSystem()
		{
			MemoryStream ms = new MemoryStream();
			sysSave_.Write(new BinaryWriter(ms));
			// Pads the record with zeros to at least 2048 bytes.
			ms.SetLength(System.Math.Max(ms.Length, 2048));
			RecordStore.WriteRecord(0, 0, ms.ToArray());
		}

		/// <summary>
		/// 新しいゲームの初期値
		/// </summary>
		public void NewGame()
		{
			save_ = new SaveData(16, 4, 4, 0);
			// Starting funds of 3000 and month index 3, which is shown as month 4.
			save_.lngs[0] = 3000;
			save_.strs[0] = "姫山百貨店";
			save_.ints[2] = 3;
			PlayerData p_data = PlayerData.GetInstance();
			// PlayerData's vectors are emptied before its own NewGame runs.
			p_data.tenantData_v.RemoveAllElements();
			p_data.getModelOrder_v.RemoveAllElements();
			p_data.NewGame();
			foreach (ApartArea a in apart_area)
			{
				a.task_state = a.task_index = a.task_restCnt = a.task_lv = 0;
			}
			// 最初のランクアップの見張りを始める
			p_data.nextRank_cnt = PlayerData.NEXTRANKING_TIME;
			// The map, the people and the camera are reset before SetDepartData recomputes the
			// department data from the empty map.
			Map.GetInstance().Clear();
			HumanManager.GetInstance().Clear();
			Camera.GetInstance().Init();
			p_data.SetDepartData();
		}

		public void SaveGame()
		{
			SaveGame(false);
		}

		/// <summary>
		/// ゲームを書き出す（backup でバックアップの方）
		/// </summary>
		public void SaveGame(bool backup)
		{
			// Record 1 of store 0 holds two SLOT_SIZE halves: the main save at offset 0 and the
			// backup at SLOT_SIZE. The whole record is read so that the other half is written back
			// unchanged, which means the record must already be at least two slots long.
			byte[] record = RecordStore.ReadRecord(0, 1);
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			save_.Write(w);
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			PlayerData.GetInstance().Serialize(os);
			Camera.GetInstance().Serialize(os);
			Map.GetInstance().Serialize(os);
			byte[] game = os.ToByteArray();
			// The game block is length-prefixed, so LoadGame can take it as one chunk before the
			// area fields that follow it.
			w.Write(game.Length);
			w.Write(game);
			// エリアの開発状況
			foreach (ApartArea a in apart_area)
			{
				w.Write(a.task_state);
				w.Write(a.task_index);
				w.Write(a.task_restCnt);
				w.Write(a.task_lv);
			}
			// The size check comes before anything is written, so an oversized save leaves both
			// slots as they were.
			if (ms.Length > SLOT_SIZE) throw new IOException("save data too large");
			int offset = backup ? SLOT_SIZE : 0;
			// The slot is zeroed first, so no bytes from an older, longer save remain after the
			// new data.
			Array.Clear(record, offset, SLOT_SIZE);
			Array.Copy(ms.ToArray(), 0, record, offset, (int)ms.Length);
			RecordStore.WriteRecord(0, 1, record);
		}

		/// <summary>
		/// セーブされたゲームがあるか
		/// </summary>
		public bool HasGame(bool backup)
		{
			try
			{
				// A throwaway SaveData tests only whether the slot's SaveData part reads
				// successfully; any exception counts as no game.
				return new SaveData(0, 0, 0, 0).Read(SlotReader(backup));
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// セーブされたゲームを読み込む
		/// </summary>
		public void LoadGame(bool backup)
		{
			BinaryReader r = SlotReader(backup);
			SaveData save = new SaveData(0, 0, 0, 0);
			if (!save.Read(r)) throw new IOException("no save data");
			// save_ is replaced only after the SaveData part has read successfully.
			save_ = save;
			// The whole game block is taken here so that the area fields after it can be read
			// next, before the block is parsed.
			ByteArrayInputStream s = new ByteArrayInputStream(r.ReadBytes(r.ReadInt32()));
			// エリアの開発状況（古いセーブでは枠の残りの 0）
			foreach (ApartArea a in apart_area)
			{
				a.task_state = r.ReadInt32();
				a.task_index = r.ReadInt32();
				a.task_restCnt = r.ReadInt32();
				a.task_lv = r.ReadInt32();
			}
			PlayerData p_data = PlayerData.GetInstance();
			p_data.tenantData_v.RemoveAllElements();
			p_data.getModelOrder_v.RemoveAllElements();
			HumanManager.GetInstance().Clear();
			// PlayerData, Camera and Map must be read in the same order that SaveGame wrote them.
			p_data.Deserialize(s);
			Camera.GetInstance().Deserialize(s);
			Map.GetInstance().Deserialize(s);
			// 置かれていた店員は枠の最初のフロアの真ん中に立つ（ほかのフロアは4）
			int[] clerkFloor = { 13, 9, 5, 4 };
			// Clerk slot i appears at house 15, the centre column, on floor clerkFloor[i]. Empty
			// slots hold CLERK_ID_NONE.
			for (int i = 0; i < p_data.clerk_id.Length; i++)
			{
				if (p_data.clerk_id[i] != PlayerData.CLERK_ID_NONE) HumanManager.GetInstance().Appear(customer[p_data.clerk_id[i]], Map.GetInstance().GetScreenPosFromAddress(15, clerkFloor[i], null));
			}
			p_data.SetDepartData();
			p_data.CalNumDepartObj();
		}

		private BinaryReader SlotReader(bool backup)
		{
			// Reads one half of the record: SLOT_SIZE bytes starting at offset 0 or at SLOT_SIZE.
			return new BinaryReader(new MemoryStream(RecordStore.ReadRecord(0, 1), backup ? SLOT_SIZE : 0, SLOT_SIZE));
		}

		//------- 通信 -------
		public byte[] CgiRegist(string a, string b)
		{
			byte[] data = Request("regist?a=" + a + "&b=" + b, null);
			string[] lines = CheckOk(data);
			// CheckOk has already required OK on the first line; the third line is stored as the
			// user id.
			sysSave_.strs[2] = lines[2];
			return data;
		}

		public byte[] CgiGetScore(string ids)
		{
			byte[] data = Request("score?ids=" + ids + "&user=" + sysSave_.strs[2], null);
			CheckOk(data);
			return data;
		}

		/// <summary>
		/// ファイルのレコードを受け取る（件数、各レコードの長さとバイト列）
		/// </summary>
		public byte[][] PhpDlFile(string a, string file)
		{
			byte[] data = Request("dl?file=" + file, null);
			BinaryReader r = new BinaryReader(new MemoryStream(data));
			// The download body is big-endian: a record count, then for each record its length and
			// its bytes.
			byte[][] records = new byte[ReadIntBE(r)][];
			for (int i = 0; i < records.Length; i++)
			{
				records[i] = r.ReadBytes(ReadIntBE(r));
			}
			return records;
		}

		/// <summary>
		/// レポートを送る（失敗しても続ける）
		/// </summary>
		public void SendSaveData(string msg, bool b)
		{
			try
			{
				// Failures are only logged, and the caller never sees an exception.
				Request("report", System.Text.Encoding.UTF8.GetBytes(msg));
			}
			catch (System.Exception e)
			{
				Log.Info(e);
			}
		}

		public string GetHttpErrorText()
		{
			return httpError_;
		}

		private byte[] Request(string path, byte[] body)
		{
			// The server base is read from an environment variable on every call, and the path is
			// appended to it directly.
			string server = Environment.GetEnvironmentVariable("KAITEN_SERVER");
			try
			{
				if (string.IsNullOrEmpty(server)) throw new IOException("KAITEN_SERVER is not set");
				HttpResponseMessage res = body == null
					? http_.GetAsync(server + path).GetAwaiter().GetResult()
					: http_.PostAsync(server + path, new ByteArrayContent(body)).GetAwaiter().GetResult();
				if (!res.IsSuccessStatusCode) throw new IOException("HTTP " + (int)res.StatusCode);
				return res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
			}
			catch (System.Exception e)
			{
				// Every failure, including a missing server setting or a non-success status, is
				// saved for GetHttpErrorText and rethrown as IOException with the cause attached.
				httpError_ = "通信に失敗しました (" + e.Message + ")";
				throw new IOException(httpError_, e);
			}
		}

		private string[] CheckOk(byte[] data)
		{
			string[] lines = StringUtil.Split(JString.New(data), "\n");
			// Any first line other than exactly OK becomes a server error naming that line.
			if (lines[0] != "OK")
			{
				httpError_ = "サーバーエラー (" + lines[0] + ")";
				throw new IOException(httpError_);
			}
			return lines;
		}

		private static int ReadIntBE(BinaryReader r)
		{
			byte[] b = r.ReadBytes(4);
			// Most significant byte first: the bytes 00 00 01 02 give 258.
			return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
		}
	}
}
