/*
 * Declares WrapperFactory, a parameterless delegate that returns an IJsonWrapper.
 */
using UnityEngine;



public delegate IJsonWrapper WrapperFactory();
