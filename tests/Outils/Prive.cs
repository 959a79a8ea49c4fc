using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Tests
{
    /// <summary>The program's private members (fields, handlers), reached as its own code reaches them.</summary>
    internal static class Prive
    {
        private const BindingFlags Membres = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;

        /// <summary>A field of the object's type or one of its parents.</summary>
        public static T Champ<T>(object objet, string nom)
        {
            for (Type t = objet.GetType(); t != null; t = t.BaseType)
                if (t.GetField(nom, Membres) is FieldInfo f)
                    return (T)f.GetValue(objet);
            throw new MissingFieldException(objet.GetType().Name, nom);
        }

        /// <summary>A method of the object's type or one of its parents, called with these arguments; what it throws is thrown as is.</summary>
        public static object Appelle(object objet, string methode, params object[] arguments)
        {
            for (Type t = objet.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Membres).FirstOrDefault(x => x.Name == methode && x.GetParameters().Length == arguments.Length
                    && x.GetParameters().Zip(arguments, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(b => b));
                if (m == null)
                    continue;
                try
                {
                    return m.Invoke(objet, arguments);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            throw new MissingMethodException(objet.GetType().Name, methode);
        }
    }
}
