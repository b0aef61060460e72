/*
 * Generic lazy singleton base: GetIns creates one T for each closed type on its first call and
 * returns that same object afterwards. Subclasses pass themselves as T and override Clear to reset
 * their state.
 */
using UnityEngine;
using System;

public class Manager<T> where T:new() {
    private  static T instance;
    private bool isLoaded = false;
    public Manager()
    {
    }

    public static T GetIns()
    {
        if (null == instance)
        {
            T varTmp = default(T);
            instance = null == varTmp ? Activator.CreateInstance<T>() : varTmp;
        }
        return instance;
    }

	public bool Loaded{
		get{
			return this.isLoaded;
		}
		set{
			this.isLoaded=value;
		}
	}

	public virtual void Clear(){
		this.isLoaded=false;
	}
}
