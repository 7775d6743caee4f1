/*
 * Loads mouse sensitivity from an ini file through Windows profile calls and lets the player
 * change it in a GUI panel. The panel opens and closes with the top-right button. Start sets both
 * values to their defaults and then overrides them from the file. OnGUI keeps each slider and its
 * text field in step: moving a slider rewrites the text, and text that parses as a float sets the
 * value. CameraController reads the two properties as its mouse scale. Opening the panel sets the
 * player's StopFire flag until the panel is closed.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;

internal class IniFileHandler {
	/// <summary>
	/// Bindings to the kernel32 profile functions, so this file reading works only on Windows.
	/// </summary>
	[DllImport("KERNEL32.DLL")]
	public static extern uint GetPrivateProfileString(
		string lpAppName,
		string lpKeyName,
		string lpDefault,
		StringBuilder lpReturnedString,
		uint nSize,
		string lpFileName);
	
	/// <summary>
	/// Binds the ANSI entry point directly and fills a byte array.
	/// </summary>
	[DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
	public static extern uint GetPrivateProfileStringByByteArray (
		string lpAppName,
		string lpKeyName,
		string lpDefault,
		byte[] lpReturnedString,
		uint nSize,
		string lpFileName);

	[DllImport("KERNEL32.DLL")]
	public static extern uint GetPrivateProfileInt (
		string lpAppName,
		string lpKeyName,
		int 	  nDefault,
		string lpFileName);

	[DllImport("KERNEL32.DLL")]
	public static extern uint WritePrivateProfileString (
		string lpAppName,
		string lpKeyName,
		string lpString,
		string lpFileName);
}

public class Option : MonoBehaviour {
	/////////////////////////////////
	// 変数宣言
	/////////////////////////////////
	private bool mIsOpenOption; // オプション画面を開いているか
	
	/////////////////////////////////
	// メイン処理
	/////////////////////////////////
	//----------------------------------
	// 初期化
	//----------------------------------
	private const string IniFilePath = @"d:\AimingGameSetting.ini";
	// 水平方向の設定最小値最大値
	public float SensitivityHorizontalMin = 0.1f;
	public float SensitivityHorizontalMax = 5.0f;
	public float SensitivityHorizontalDefault = 1.0f;
	public float SensitivityHorizontal{get; private set;}
	// 垂直方向の設定最小値最大値
	public float SensitivityVerticalMin = 0.1f;
	public float SensitivityVerticalMax = 5.0f;
	public float SensitivityVerticalDefault = 1.0f;
	public float SensitivityVertical{get; private set;}
	
	// 水平・垂直方向のテキストフィールドの入力
	private string mSensitivityHorizontalStr = string.Empty;
	private string mSensitivityVerticalStr = string.Empty;
	
	void Start () {
		// 初期化
		SensitivityHorizontal = SensitivityHorizontalDefault;
		SensitivityVertical = SensitivityVerticalDefault;
		// 文字列情報も初期化しておく
		mSensitivityHorizontalStr = SensitivityHorizontal.ToString();
		mSensitivityVerticalStr = SensitivityVertical.ToString();
		
		// Runs after the defaults are set, so the file overrides them. A missing key returns the
		// default text 0.5, which parses and replaces the 1.0 default.
		readIniFile();
	}
	
	//----------------------------------
	// 更新
	//----------------------------------
	void Update () {
	}
	
	//----------------------------------
	// GUI描写
	//----------------------------------
	void OnGUI(){
		// 左上のコントロールボタンの位置
		int ctlButtonMargin = 5;	// コントロールボタン左上のマージン
		int ctlButtonWidth = 30, ctlButtonHeight = 30;
		// Layout hangs from the right edge. At a width of 1280, the button sits at x 1245, the
		// sliders at 1120, the text fields at 1080 and the labels at 950.
		int _ctlButtonLeft = Screen.width - ctlButtonWidth - ctlButtonMargin,
		_ctlButtonTop  = ctlButtonMargin;
		
		// 共通スライダーのサイズや位置
		int spdSliderMargin = 10;
		int spdSliderWidth = 150, spdSliderHeight = 30;
		int _spdSliderLeft = Screen.width - spdSliderWidth - spdSliderMargin,
		_spdSliderTop  = 40;
		
		// 入力フィールドの位置
		int fieldRightMargin = 40;
		int fieldRightMarginOfs = -4;
		int fieldWidth = 35;
		int fieldHeight = 20;
		int _fieldLeft = _spdSliderLeft - fieldRightMargin;
		// Fields sit 4 pixels above their slider row, and each second row is 30 pixels lower.
		int _fieldTop = _spdSliderTop + fieldRightMarginOfs;
		
		// 設定値ラベルの表示位置
		int ofsLabelRight = 130;
		int ofsLabelRightOfs = -1;
		int labelWidth = 140;
		int labelHeight = 30;
		int _ofsLabelRight = _fieldLeft - ofsLabelRight;
		int _ofsLabelTop = _fieldTop + ofsLabelRightOfs;
		
		// オプションを閉じていて押されたら
		if(!mIsOpenOption){
			if(GUI.Button(new Rect(_ctlButtonLeft, _ctlButtonTop, ctlButtonWidth, ctlButtonHeight), "+")){
				// フラグを立てて
				mIsOpenOption = true;
				// UIを操作中に設定する
				Singleton.IPlayerController.StopFire = true;
			}
		}
		// オプションを開いていて押されたら機能設定を表示する
		else{
			// Reused both as the previous value for change checks and as the TryParse output.
			float currentOptionValue = 0.0f;
			
			// ボタンの描写
			Rect sliderHRect = new Rect(_spdSliderLeft, _spdSliderTop, spdSliderWidth, spdSliderHeight);
			Rect sliderVRect = new Rect(_spdSliderLeft, _spdSliderTop + spdSliderHeight, spdSliderWidth, spdSliderHeight);
			currentOptionValue = SensitivityHorizontal;
			SensitivityHorizontal = GUI.HorizontalSlider(sliderHRect, SensitivityHorizontal, SensitivityHorizontalMin, SensitivityHorizontalMax);
			// The text is rewritten only when the slider actually moved, so text the player is
			// still typing is not overwritten.
			if(currentOptionValue != SensitivityHorizontal){
				mSensitivityHorizontalStr = SensitivityHorizontal.ToString();
			}
			currentOptionValue = SensitivityVertical;
			SensitivityVertical = GUI.HorizontalSlider(sliderVRect, SensitivityVertical, SensitivityVerticalMin, SensitivityVerticalMax);
			if(currentOptionValue != SensitivityVertical){
				mSensitivityVerticalStr = SensitivityVertical.ToString();
			}
			
			// テキストフィールドの描写
			Rect inputHRect = new Rect(_fieldLeft, _fieldTop, fieldWidth, fieldHeight);
			Rect inputVRect = new Rect(_fieldLeft, _fieldTop + spdSliderHeight, fieldWidth, fieldHeight);
			string prevSensitivityStr = mSensitivityHorizontalStr;
			mSensitivityHorizontalStr = GUI.TextField(inputHRect,mSensitivityHorizontalStr);
			// 変化していたら値を取得しにいく
			if(prevSensitivityStr != mSensitivityHorizontalStr){
				// This text is parsed with the current culture, while readIniFile uses the
				// invariant culture. Text that cannot be parsed leaves the value unchanged.
				if(float.TryParse(mSensitivityHorizontalStr, out currentOptionValue)){
					SensitivityHorizontal = currentOptionValue;
				}
			}
			prevSensitivityStr = mSensitivityVerticalStr;
			mSensitivityVerticalStr = GUI.TextField(inputVRect,mSensitivityVerticalStr);
			// 変化していたら値を取得しにいく
			if(prevSensitivityStr != mSensitivityVerticalStr){
				if(float.TryParse(mSensitivityVerticalStr, out currentOptionValue)){
					SensitivityVertical = currentOptionValue;
				}
			}
			
			// ラベルの描写
			Rect labelHRect = new Rect(_ofsLabelRight, _ofsLabelTop, labelWidth, labelHeight);
			Rect labelVRect = new Rect(_ofsLabelRight, _ofsLabelTop + labelHeight, labelWidth, labelHeight);
			GUI.Label(labelHRect, "マウス水平感度(" + SensitivityHorizontal.ToString("F2")  + ")");
			GUI.Label(labelVRect, "マウス垂直感度(" + SensitivityVertical.ToString("F2")  + ")");
			
			
			if(GUI.Button(new Rect(_ctlButtonLeft, _ctlButtonTop, ctlButtonWidth, ctlButtonHeight), "-")){
				// フラグを下げる
				mIsOpenOption = false;
				// UIではなくなる
				Singleton.IPlayerController.StopFire = false;
			}
		}
	}
	
	// iniファイルから値を取得する
	private void readIniFile(){
		StringBuilder sb = new StringBuilder(1024);
		// Reads MouseSensitivityHorizontal from section Setting into a 1024-character buffer,
		// falling back to 0.5 when the key is missing.
		IniFileHandler.GetPrivateProfileString("Setting", "MouseSensitivityHorizontal", "0.5", sb, (uint)sb.Capacity, IniFilePath);
		// The field gets the raw text even if it fails to parse, so the panel shows that text
		// while the value keeps its default.
		mSensitivityHorizontalStr = sb.ToString();
		float value;
		if(float.TryParse (mSensitivityHorizontalStr, NumberStyles.Float, CultureInfo.InvariantCulture, out value)){
			SensitivityHorizontal = value;
		}
		
		// The same builder is reused; this call replaces its contents.
		IniFileHandler.GetPrivateProfileString("Setting", "MouseSensitivityVertical", "0.5", sb, (uint)sb.Capacity, IniFilePath);
		mSensitivityVerticalStr = sb.ToString();
		float value2;
		if(float.TryParse (mSensitivityVerticalStr, NumberStyles.Float, CultureInfo.InvariantCulture, out value2)){
			SensitivityVertical = value2;
		}
	}
}
