/*
 * Loads a prefab from Resources and instantiates it. run does the load on the calling thread, as
 * the engine's load and instantiate calls only work on the main thread, so callers get the
 * instance synchronously, or null when the load failed.
 */
using UnityEngine;
using System;

public class ResourceLoadThread {
    private bool _loading;
    // 资源名称(相对Asset/Resources文件夹路径)
    private string _resourceName;
    // 返回的资源实体
    private GameObject _instance;
    
    public ResourceLoadThread() {
    }
    
    // 设定资源路径名称
    public void SetResourceName( string name ) {
        _resourceName = name;
    }
    
    // 资源加载线程
    public void GetResource() {
        _loading = true;
        _instance = null;
        
        try {
            _instance = UnityEngine.Object.Instantiate(Resources.Load(_resourceName, typeof(GameObject))) as GameObject;            
        }
        catch (Exception ex) {
            // Exceptions are logged, and _instance then stays null.
            Debug.Log(" << TEST >> GetResource() Exception:" + ex.ToString() );
        }
        
        _loading = false;
    }
    
    // 返回线程是否正在加载
    public bool isLoading() {
        return _loading;
    }

    // 返回获取的资源
    public GameObject getInstance() {
        return _instance;
    }
    
    // 资源加载函数
    public GameObject run( string name ) {
        SetResourceName(name);
        
        // 在主线程加载, 完成前不返回
        GetResource();
        
        return getInstance();
    }
}
