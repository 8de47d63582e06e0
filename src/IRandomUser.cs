/*
 * Contract for holding a settable System.Random and an initializer for it.
 */
using System;
using UnityEngine;

public interface IRandomUser
{
    //属性
    System.Random Random { get; set; }
    //初始化方法
    void InitializeRandom();
}
