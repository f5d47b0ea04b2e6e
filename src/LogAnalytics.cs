/*
 * Declares the LogAnalytics class, which has no fields, methods or base type.
 */
using Firebase;
using Firebase.Analytics;
using Facebook.Unity;

public class LogAnalytics
{
}
