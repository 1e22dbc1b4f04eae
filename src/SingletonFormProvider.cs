using System;
using System.Collections;
using System.Windows.Forms;

namespace telleVik
{
    /// <summary>
    /// Keeps one instance of each form type; a closed one is made again, a hidden one is kept.
    /// </summary>
    class SingletonFormProvider
    {
        private static Hashtable instances = new Hashtable();

        public static T GetInstance<T>(Form owner) where T : Form, new()
        {
            T instance = instances[typeof(T)] as T;
            if (instance == null || instance.IsDisposed)
            {
                instance = new T();
                instance.Owner = owner;
                instances[typeof(T)] = instance;
            }
            return instance;
        }
    }
}
