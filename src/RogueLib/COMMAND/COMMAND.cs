/*
 * Defines the command record that is queued for later processing, plus static helpers that build
 * such records and push them onto CommandQueueManager's shared queue. DATA holds an action, a
 * message id, two string payloads, target and item numbers, positions, a direction and an
 * arbitrary object. Its constructors funnel into one, and its setters return the same instance so
 * calls can be chained. The Helper methods are exposed to Lua through SLua's attribute, only
 * enqueue commands, and need CommandQueueManager.Instance to exist; the CreateAction overloads
 * build a DATA from an ACTION name without queuing it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SLua;


namespace RogueLib.COMMAND {
	public class DATA {
		private ACTION _action;
		private string _messageId;
		private string _paramJson;
		private string _dataJson;
		private int _targetNo;
		private int _targetNo2;
		private int _itemNo;
		public int _trapExcelId;
		public int _eventNo;
		/// <summary>
		/// Snapshot of the player's hit points taken when the record is built, or 0 when no
		/// PlayerManager instance exists.
		/// </summary>
		public int _hitPoint;
		public POINT _fromPosition;
		public POINT _toPosition;
		public POINT _exPosition;
		public DIRECTION _direction;
		public System.Object _obj;

		/// <summary>
		/// Every shorter constructor routes through the four-argument one, so all defaults are set
		/// in one place; the forms taking only strings use ACTION.MESSAGE.
		/// </summary>
		public DATA() : this(ACTION.NONE, string.Empty, string.Empty, string.Empty) {}
		public DATA(ACTION action) : this(action, string.Empty, string.Empty, string.Empty) {}
		public DATA(ACTION action, string messageId) : this(action, messageId, string.Empty, string.Empty) {}
		public DATA(string messageId) : this(ACTION.MESSAGE, messageId, string.Empty, string.Empty) {}
		public DATA(string messageId, string paramJson) : this(ACTION.MESSAGE, messageId, paramJson, string.Empty) {}

		public DATA(ACTION action, string messageId, string paramJson, string dataJson = "") {
			_action = action;
			_messageId = messageId;
			_paramJson = paramJson;
			_dataJson = dataJson;
			_targetNo = 0;
			_targetNo2 = 0;
			_itemNo = 0;
			_trapExcelId = 0;
			_eventNo = 0;
			_direction = DIRECTION.NONE;
			_fromPosition = new POINT ();
			_toPosition = new POINT ();
			_exPosition = new POINT ();
            _obj = null;

            // Reads the hit points at construction time, so later changes to the player do not
            // alter an already queued command.
            if (PlayerManager.Instance != null)
            {
                _hitPoint = PlayerManager.Instance.playerClass.hitPoint;
            }
		}

		/// <summary>
		/// Positions are copied into new POINT instances, so editing the copy's positions does not
		/// reach the source, while obj is shared by reference.
		/// </summary>
		public DATA(DATA p) {
			_action        = p.action;
			_messageId     = p.messageId;
			_paramJson     = p.paramYml;
			_dataJson      = p.dataYml;
			_targetNo      = p.targetNo;
			_targetNo2     = p.targetNo2;
			_itemNo        = p.itemNo;
			_trapExcelId   = p.trapExcelId;
			_eventNo       = p.eventNo;
			_direction     = p.direction;
			_fromPosition  = new POINT(p.fromPosition);
			_toPosition    = new POINT(p.toPosition);
			_exPosition    = new POINT(p.exPosition);
            _obj = p.obj;
			_hitPoint = p.hitPoint;
		}

		public ACTION action {
			get { return _action; }
			set { _action = value; }
		}
		public string messageId {
			get { return _messageId; }
			set { _messageId = value; }
		}
		/// <summary>
		/// The Yml-named properties read and write the same fields that the constructors fill as
		/// paramJson and dataJson.
		/// </summary>
		public string paramYml {
			get { return _paramJson; }
			set { _paramJson = value; }
		}
		public string dataYml {
			get { return _dataJson; }
			set { _dataJson = value; }
		}
		public int targetNo {
			get { return _targetNo; }
			set { _targetNo = value; }
		}
		public int targetNo2 {
			get { return _targetNo2; }
			set { _targetNo2 = value; }
		}
		public int itemNo {
			get { return _itemNo; }
			set { _itemNo = value; }
		}
		public int trapExcelId {
			get { return _trapExcelId; }
			set { _trapExcelId = value; }
		}
		public int eventNo {
			get { return _eventNo; }
			set { _eventNo = value; }
		}
		public int hitPoint {
			get { return _hitPoint; }
			set { _hitPoint = value; }
		}
		public POINT fromPosition {
			get { return _fromPosition; }
			set { _fromPosition = value; }
		}
		public POINT toPosition {
			get { return _toPosition; }
			set { _toPosition = value; }
		}
		public POINT exPosition {
			get { return _exPosition; }
			set { _exPosition = value; }
		}
		public DIRECTION direction {
			get { return _direction; }
			set { _direction = value; }
		}
        public System.Object obj
        {
            get { return _obj; }
            set { _obj = value; }
        }



		/// <summary>
		/// Sets the action and replaces the parameter string with a JSON object holding the file
		/// name, so "title" gives {"filename":"title"}; it returns this for chaining.
		/// </summary>
		public DATA BGM(string bgmName)
		{
			_action = ACTION.BGM;
			_paramJson = "{\"filename\":\"" + bgmName + "\"}";
			return this;
		}

		public DATA SE(string soundName)
		{
			_action = ACTION.SOUND;
			_paramJson = "{\"filename\":\"" + soundName + "\"}";
			return this;
		}

		/// <summary>
		/// Each From setter copies the given points, so the caller can reuse its POINT after the
		/// call.
		/// </summary>
		public DATA FromDirection(POINT fromPosition, DIRECTION direction)
		{
			_fromPosition = new POINT(fromPosition);
			_direction = direction;
			return this;
		}

		public DATA FromTo(POINT fromPosition, POINT toPosition)
		{
			_fromPosition = new POINT(fromPosition);
			_toPosition = new POINT(toPosition);
			return this;
		}

		public DATA FromToDirection(POINT fromPosition, POINT toPosition, DIRECTION direction)
		{
			_fromPosition = new POINT(fromPosition);
			_toPosition = new POINT(toPosition);
			_direction = direction;
			return this;
		}
	}

    //アクションは発行しない
    [CustomLuaClass]
	public static class Helper {
		public static void ClearBuffer () {
			CommandQueueManager.Instance.commandQueue.Clear ();
		}

		/// <summary>
		/// Drains the shared queue and keeps only commands whose messageId is S14 or S09, in their
		/// original order, then installs a new queue object; code still holding the old queue sees
		/// it empty.
		/// </summary>
		public static void ClearContinueBuffer()
		{
			string[] messageIdList = {"S14", "S09"};
			Queue<DATA> tmpBuffer = new Queue<DATA>();
			while(CommandQueueManager.Instance.commandQueue.Count > 0)
			{
				DATA tmpCommand = CommandQueueManager.Instance.commandQueue.Dequeue();

				if(messageIdList.Contains(tmpCommand.messageId))
				{
					tmpBuffer.Enqueue(tmpCommand);
				}
			}
			CommandQueueManager.Instance.commandQueue = tmpBuffer;
		}



		/// <summary>
		/// Every Add overload ends here; the command is appended to the shared queue and nothing is
		/// run.
		/// </summary>
		public static void Add (DATA command) {
			CommandQueueManager.Instance.commandQueue.Enqueue (command);
		}
		public static void Add (ACTION action) {
			Add (new DATA (action));
		}
		public static void Add (ACTION action, string messageId) {
			Add (new DATA (action, messageId));
		}
		public static void Add (ACTION action, string messageId, string param) {
			Add (new DATA (action, messageId, param, string.Empty));
		}
		public static void Add (ACTION action, string messageId, string param1, string param2) {
			Add (new DATA (action, messageId, param1, param2));
		}
		public static void Add (string messageId) {
			Add (new DATA (messageId));
		}
		public static void Add(string messageId, string param) {
			Add(new DATA(messageId, param));
		}


        public static void AddObject(string messageId, System.Object obj)
        {
                // The initializer sets obj after the constructor has applied its defaults, giving
                // a MESSAGE command that carries the object.
                Add(new DATA(messageId) { obj = obj });
        }




		public static void AddBGMContinue(string bgmName)
		{
			// An empty name queues nothing; null is not equal to string.Empty and is passed on.
			if( bgmName == string.Empty )
			{
				return;
			}

			DATA tmpData = new DATA(ACTION.NONE);
			tmpData.BGM(bgmName);

			// BGM set the action to BGM; overwriting it afterwards keeps the filename payload but
			// selects the continue variant.
			tmpData.action = ACTION.BGMCONTINUE;
			Add(tmpData);
		}

		public static void AddBGMFade(string bgmName)
		{
			if( bgmName == string.Empty )
			{
				return;
			}

			DATA tmpData = new DATA(ACTION.NONE);
			tmpData.BGM(bgmName);

			// Same pattern as AddBGMContinue, selecting the fade variant.
			tmpData.action = ACTION.BGMFADE;
			Add(tmpData);
		}

		public static void AddBGM(string bgmName)
		{
			if( bgmName == string.Empty )
			{
				return;
			}

			DATA tmpData = new DATA(ACTION.NONE);
			tmpData.BGM(bgmName);
			Add(tmpData);
		}

		public static void AddSE(string seName)
		{
			if( seName == string.Empty )
			{
				return;
			}

			DATA tmpData = new DATA(ACTION.NONE);
			tmpData.SE(seName);
			Add(tmpData);
		}

		public static void Do( System.Func<float> callback)
		{
			// Queues the callback as the object of a P160 message command; the callback is not
			// invoked here.
			DATA tmpData = new DATA("P160");
			tmpData.obj = callback;
			Add(tmpData);
		}

		public static COMMAND.DATA CreateAction(string actionName)
		{
            // Type.GetType without an assembly name searches only the calling assembly and the
            // core library.
            System.Type tmpType = System.Type.GetType("RogueLib.COMMAND.ACTION");// Type.GetType("namespace.classname");
            // Enum.Parse matches the exact member name and throws ArgumentException for a name
            // ACTION does not define.
            ACTION tmpAction = (ACTION)System.Enum.Parse(tmpType, actionName);// enum.Parse(namespace.classname, "enumItemName");
			COMMAND.DATA tmpData = new COMMAND.DATA(tmpAction);
			return tmpData;
		}
		public static COMMAND.DATA CreateAction(string actionName, string messageId)
		{
            System.Type tmpType = System.Type.GetType("RogueLib.COMMAND.ACTION");
            ACTION tmpAction = (ACTION)System.Enum.Parse(tmpType, actionName);
			COMMAND.DATA tmpData = new COMMAND.DATA(tmpAction, messageId);
			return tmpData;
		}
		public static COMMAND.DATA CreateAction(string actionName, string messageId, string paramJson)
		{
            System.Type tmpType = System.Type.GetType("RogueLib.COMMAND.ACTION");
            ACTION tmpAction = (ACTION)System.Enum.Parse(tmpType, actionName);
			COMMAND.DATA tmpData = new COMMAND.DATA(tmpAction, messageId, paramJson);
			return tmpData;
		}
	}

}
