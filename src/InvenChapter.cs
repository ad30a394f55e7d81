/*
 * Tracks which chapter stages are unlocked and each one's high score, in chapter-to-stage maps of
 * LocalStage where an entry's presence means unlocked. Parse rebuilds the maps from server data,
 * then makes sure chapter 1 stages 1 to 5 are open. UpdateScore and UnLock add entries as needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvenChapter {

	Dictionary<int, Dictionary<int, LocalStage>> mDicChapter = new Dictionary<int, Dictionary<int, LocalStage>>();

	internal void Parse (List<RData_ListUserChapter> _list) {

		mDicChapter = new Dictionary<int, Dictionary<int, LocalStage>> ();

		foreach (RData_ListUserChapter _data in _list) {
			int chapter = _data.GetChapterCode();
			if (mDicChapter.ContainsKey (chapter) == false) {
				mDicChapter.Add (chapter, new Dictionary<int, LocalStage>());
			}
			int stage = _data.GetStage();
			if (mDicChapter[chapter].ContainsKey (stage)== false) {
				mDicChapter[chapter].Add (stage, new LocalStage());
			}
			mDicChapter [chapter] [stage].Parse (_data);
		}
		DefaultStageOpen ();
	}





	void DefaultStageOpen () {
		if (IsUnLock (1,1) == false) {
			UnLock (1, 1);
		}
		if (IsUnLock (1,2) == false) {
			UnLock (1, 2);
		}
		if (IsUnLock (1,3) == false) {
			UnLock (1, 3);
		}
		if (IsUnLock (1,4) == false) {
			UnLock (1, 4);
		}
		if (IsUnLock (1,5) == false) {
			UnLock (1, 5);
		}
	}

	internal bool IsUnLock (int _chapter, int _stage) {
		if (mDicChapter.ContainsKey (_chapter) == false) {
			return false;
		}
		if (mDicChapter[_chapter].ContainsKey (_stage) == false) {
			return false;
		}
		return true;
	}

	public int GetScore (int _chapter, int _stage) {

		// Locked or unknown stages report 0.
		if (IsUnLock (_chapter, _stage) == false) {
			return 0;
		} else {
			return mDicChapter [_chapter] [_stage].high_score;
		}
	}

	internal void UnLock (int _chapter, int _stage) {
		if (mDicChapter.ContainsKey (_chapter) == false) {
			mDicChapter.Add (_chapter, new Dictionary<int, LocalStage> ());
		}
		if (mDicChapter [_chapter].ContainsKey (_stage) == false) {
			LocalStage sst = new LocalStage ();
			sst.chapter = _chapter;
			sst.stage = _stage;
			sst.high_score = 0;
			mDicChapter [_chapter].Add (_stage, sst);
		}
	}

	public PResult CanOpen (int _chapter, int _stage) {
		PResult _result = new PResult ();

		// A stage can open when the one before it is unlocked. For example, (2, 4) checks (2, 3),
		// and (3, 1) checks (2, MAX_STAGE). (1, 1) has no predecessor and fails.
		_stage--;
		if (_stage == 0) {
			_stage = GameSetting.MAX_STAGE;
			_chapter--;
		}
		if (_chapter == 0) {
			_result.SetFail (ResultType.Fail, Msg.Err_Unknown);
		} else {
			if (IsUnLock (_chapter, _stage)) {
				_result.SetSuccess ();
			} else {
				_result.SetFail (ResultType.Fail, Msg.ERR_STAGE_FIRST_BUY_BEFORE_STAGE);
			}
		}

		return _result;
	}

	internal void UpdateScore (string _score, string _chapter, string _stage) {
		// int.Parse throws FormatException on non-numeric text. The stage is unlocked first if
		// needed, and a score is kept only if it beats the stored high score.
		int chapter = int.Parse (_chapter);
		int stage = int.Parse (_stage);
		int score = int.Parse (_score);

		if (IsUnLock (chapter, stage) == false) {
			UnLock (chapter, stage);
		}

		if (score > mDicChapter [chapter] [stage].high_score) {
			mDicChapter [chapter] [stage].high_score = score;
		}
	}

}
