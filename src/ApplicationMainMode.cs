namespace RemoteControlForAnalyze {
	/// <summary>
	/// アプリケーションのメインモード
	/// </summary>
	enum ApplicationMainMode {
		ActivityLog,	// 行動ログ
		BandScope,		// 帯域スコープ
	}
}
