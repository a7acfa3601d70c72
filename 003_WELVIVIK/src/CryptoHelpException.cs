using System;

/// <summary>
/// 암호화 처리 실패 예외
/// </summary>
public class CryptoHelpException : ApplicationException
{
    public CryptoHelpException(string msg) : base(msg) { }
}
