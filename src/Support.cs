/*
 * Static helpers for web requests: working out the page's base address, hashing strings salted
 * with a fixed key into hex, building URL query strings and judging whether a finished WWW request
 * returned a JSON body whose code is 1. Hash objects are created on first use and then reused.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class Support
{
    public const string hashKey = "HASH_KEY_PLACEHOLDER";
    public enum Encryption
    {
        MD5,
        SHA256
    }

    private static SHA256 sha = null;
    private static MD5 md5 = null;
    private static string webRoot = string.Empty;
    private static string editorWebRoot = "http://dev.studio.example/game/internal/fb/";
    public static readonly Version unityVersion = new Version(Application.unityVersion);

    /// <summary>
    /// Runs once before the class is first used, logging the parsed version beside Unity's raw
    /// string.
    /// </summary>
    static Support()
    {
        Debug.Log(string.Format("Unity version: {0}\n({1})", unityVersion, Application.unityVersion));
    }

    public static string absoluteAddress
    {
        get
        {
            // In the editor, the fixed editor root is returned and the cache is left untouched.
            if(Application.isEditor)
            {
                return editorWebRoot;
            }

            if (webRoot == null || string.IsNullOrEmpty(webRoot))
            {
                // Keeps everything up to and including the last slash, so "a/b/page" becomes
                // "a/b/". With no slash the index is -1 and the result is empty, so it is
                // recomputed on the next call.
                int index = Application.absoluteURL.LastIndexOf('/');
                webRoot = Application.absoluteURL.Substring(0, index + 1);
            }

            return webRoot;
        }
    }

    private static byte[] ComputeHash(byte[] bytes, Encryption e)
    {
        byte[] hash = null;

        switch (e)
        {
            case Encryption.MD5:
                if (md5 == null)
                {
                    md5 = MD5.Create();
                }

                hash = md5.ComputeHash(bytes);
                break;

            case Encryption.SHA256:
                if (sha == null)
                {
                    sha = new SHA256Managed();
                }

                hash = sha.ComputeHash(bytes);
                break;
        }

        return hash;
    }

    public static string GetHash(string data)
    {
        return GetHash(data, Encryption.SHA256);
    }

    /// <summary>
    /// Appends hashKey to data, hashes the Encoding.Default bytes, then writes each byte as two
    /// lowercase hex digits, giving 64 characters for SHA256 and 32 for MD5.
    /// </summary>
    public static string GetHash(string data, Encryption e)
    {
        StringBuilder str = new StringBuilder();
        str.Append(data);
        str.Append(hashKey);

        byte[] hash = ComputeHash(Encoding.Default.GetBytes(str.ToString()), e);

        str.Length = 0;
        for (int i = 0; i < hash.Length; i++)
        {
            str.Append(hash[i].ToString("x2"));
        }

        return str.ToString();
    }

    public static string MakeQuery(Dictionary<string, string> parameters)
    {
        if (parameters == null || parameters.Count < 1)
        {
            return string.Empty;
        }

        StringBuilder query = new StringBuilder();
        foreach (KeyValuePair<string, string> kvp in parameters)
        {
            // Only values are escaped; keys are appended as given, in dictionary enumeration
            // order.
            query.Append('&').Append(kvp.Key).Append('=').Append(WWW.EscapeURL(kvp.Value));
        }

        // Every pair starts with '&', so this swaps the first one, at index 0, for '?': {a:1, b:2}
        // gives "?a=1&b=2".
        query[query.ToString().IndexOf('&')] = '?';

        return query.ToString();
    }

    public static bool IsSuccessfulRequest(WWW req)
    {
        if (req.isDone && string.IsNullOrEmpty(req.error))
        {
            try
            {
                // Any failure below is caught and returns false, whether a non-object body gives a
                // null response, the code key is missing or the code is not numeric.
                Hashtable response = JSON.JsonDecode(req.text) as Hashtable;

                int code = int.Parse(response["code"].ToString());

                return (code == 1);
            }
            catch (Exception)
            {
                return false;
            }
        }

        return false;
    }
}
