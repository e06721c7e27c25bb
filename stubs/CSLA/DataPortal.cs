// Stands in for the CSLA .NET framework (1.x): the data portal, run in the calling process.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace CSLA
{
	public static class DataPortal
	{
		// The criteria class is nested in the business class it fetches
		public static object Create(object criteria)
		{
			object obj = CreateBusinessObject(criteria);
			CallMethod(obj, "DataPortal_Create", criteria);
			return obj;
		}

		public static object Fetch(object criteria)
		{
			object obj = CreateBusinessObject(criteria);
			CallMethod(obj, "DataPortal_Fetch", criteria);
			return obj;
		}

		public static void Delete(object criteria)
		{
			object obj = CreateBusinessObject(criteria);
			CallMethod(obj, "DataPortal_Delete", criteria);
		}

		public static object Update(object obj)
		{
			CallMethod(obj, "DataPortal_Update");
			return obj;
		}

		private static object CreateBusinessObject(object criteria)
		{
			return Activator.CreateInstance(criteria.GetType().DeclaringType, true);
		}

		private static void CallMethod(object obj, string name, params object[] args)
		{
			Type[] types = new Type[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				types[i] = typeof(object);
			}
			MethodInfo method = obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			try
			{
				method.Invoke(obj, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
