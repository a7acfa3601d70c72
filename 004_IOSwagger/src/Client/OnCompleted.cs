/*
 * Callback delegates: onCompleted<T> takes a typed response, and onError takes an ApiException.
 */
using UnityEngine;
using RestSharp;

namespace IO.Swagger.Client
{
    public delegate void onCompleted<T>(T response);
    public delegate void onError(ApiException error);
}
