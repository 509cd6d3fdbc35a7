/*
 * Attribute carrying one free-text comment, which defaults to an empty string.
 */
using System;

using UnityEngine;

public class Cmd : Attribute
{
    public string m_Comment;

    public Cmd(string _comment = "")
    {
        m_Comment = _comment;
    }
}
