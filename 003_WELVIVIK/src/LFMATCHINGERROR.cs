public enum LFMATCHINGERROR
{
    /// <summary>
    /// OK is 0 and so is the default value of the type.
    /// </summary>
    OK = 0,		//!< 성공
    ERROR = 1,	//!< 실패
}
