/*
 * Token kinds for reading a PBX project: end, invalid, plain and quoted strings, comments, and
 * punctuation.
 */
using System;

namespace Com.Quabeto.Core.UnityEditor.iOS.Xcode.PBX
{
	internal enum TokenType
	{
		EOF,
		Invalid,
		String,
		QuotedString,
		Comment,
		Semicolon,
		Comma,
		Eq,
		LParen,
		RParen,
		LBrace,
		RBrace
	}
}
