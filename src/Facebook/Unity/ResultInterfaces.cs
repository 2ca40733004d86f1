/*
 * Defines a base result contract with an error string, a parsed dictionary, the raw text and a
 * cancelled flag. Each derived interface adds the members for one kind of call. Any of them can be
 * passed where an IResult is expected, such as to a callback constrained to IResult.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error
        {
            get;
        }
        
        IDictionary<string, object> ResultDictionary
        {
            get;
        }

        string RawResult
        {
            get;
        }

        bool Cancelled
        {
            get;
        }
    }

    public interface IShareResult : IResult
    {
        string PostId 
        {
            get;
        }
    }

    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Adds a list view of the result alongside the inherited dictionary, plus a texture.
        /// </summary>
        IList<object> ResultList
        {
            get;
        }

        Texture2D Texture
        {
            get;
        }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID
        {
            get;
        }

        /// <summary>
        /// Recipients are exposed as IEnumerable, so they can only be iterated; a count or an index
        /// requires enumerating them.
        /// </summary>
        IEnumerable<string> To
        {
            get;
        }
    }

    public interface IGroupCreateResult : IResult
    {
        string GroupId
        {
            get;
        }
    }

    public interface IAppLinkResult : IResult
    {
        string Url
        {
            get;
        }

        string TargetUrl
        {
            get;
        }

        string Ref
        {
            get;
        }

        /// <summary>
        /// Extras reuses the same dictionary shape as ResultDictionary, but it is a separate
        /// member.
        /// </summary>
        IDictionary<string, object> Extras
        {
            get;
        }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken
        {
            get;
        }
    }

    /// <summary>
    /// Has the same AccessToken member as ILoginResult but does not derive from it, so a refresh
    /// result cannot be passed where an ILoginResult is required.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IPayResult : IResult
    {
        /// <summary>
        /// A numeric long code, separate from the string Error inherited from IResult.
        /// </summary>
        long ErrorCode
        {
            get;
        }
    }

    /// <summary>
    /// Internal only; adds a callback identifier to the base result.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        string CallbackId
        {
            get;
        }
    }

}
