using System;
using UnityEngine;

/// <summary>
/// Inspector fields store these by number, so inserting or reordering entries shifts events already
/// set on objects.
/// </summary>
[System.Serializable]
public enum EventTypes{
	
	/// <summary>
	/// 0 is the default value. The listeners shown return on it.
	/// </summary>
	NONE,
	
	TRY_AGAIN,
	END_LEVEL,
	END_LEVEL_MENU,
	FADE_COMPLETED,
	PIPE_TOUCH,
	PAUSE,
	PAUSE_CLOSE,
	PAUSE_CLOSED,
	START,
	SOM_ON,
	SOM_OFF,
	HELP,
	HELP_CLOSED,
	COME,
	FACE_FELIZ,
	PISCA,
	HIT,
	EXPLODE,
	MOLA,
	STOP_TIMER,
	SELECT_LEVEL,
	VERY_FAST,
	VERY_SLOW,
	MORDE,
	BOLHA,
	BOLHA_OFF,
	TIME_OVER,
	LAST_SECONDS,
	POWERUP_ESPINHOS,
	POWERUP_ESPINHOS_OFF,
	MUSIC_ON,
	MUSIC_OFF,
	SUJA_BOCA,
	ANGRY,
	RESET_GAME,
	RANK,
	CONNECT,
	RANK_OFF,
	RANK_ON,
	CLOSE_RANK_OFF,
	RANK_LOADED,
	ABRE_TAMPA,
	POWERUP_MINI,
	POWERUP_MINI_OFF,
	POWERUP_MAGNET,
	POWERUP_MAGNET_OFF,
	PASSAR_FASE,
	SAIU_DO_PAUSE
	

};

public enum AudioType{
	FX,
	Music
}

/// <summary>
/// Signature of GameGUI.GAME_EVENT subscribers. WinManager also invokes it directly to chain a
/// follow-up.
/// </summary>
public delegate void EventManager(EventTypes eventType);
public delegate void SelectLevelButtonHandler();
public delegate void SetGravityHandler(float force);
public delegate void FadeMenuHandler(float speed);
public delegate void TimesupHandler();
public delegate void VolumeAudioHandler(float volume);
public delegate AudioSource PlayAudioHandler(Transform transf, string id, float volume);
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
	
	public enum Direction
	{
		/// <summary>
		/// Values are signs: -1 backward, 1 forward.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
	
	/// <summary>
	/// What to do if the tweened object is disabled after the animation finishes.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same signs as Direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
namespace ChartboostSDK{
	/// <summary>
	/// Numbering skips 7, so values stay explicit rather than positional.
	/// </summary>
	public enum CBImpressionError
	{
	    /// Impression error for unknown reasons.
	    Internal = 0,
	    /// Impression error due to loss of connectivity.
		InternetUnavailable = 1,
	    /// Impression error due to too many requests.
		TooManyConnections = 2,
	    /// Impression error due to the host activity not respecting the landscape orientation.
		WrongOrientation = 3,
	    /// Impression error due to the fact that it is the first session of the user and interstitials are disabled.
	    FirstSessionInterstitialsDisabled = 4,
	    /// Impression error due to a network error.
	    NetworkFailure = 5,
	    /// Impression error due to no ads being available.
	    NoAdFound = 6,
	    /// Impression error due to an ad of the same location already being displayed.
	    ImpressionAlreadyVisible = 8,
	    /// Impression error due to the host activity not being set.
	    NoHostActivity = 9,
	    /// Impression error due to the user closing the ad during the loading process.
	    UserCancellation = 10
	}

};
