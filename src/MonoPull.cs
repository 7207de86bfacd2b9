/*
 * Keeps named pools of reusable objects built from this object's children: each child is one pool,
 * its first child is a template and the rest are prebuilt instances. Pop hands out an inactive
 * instance or clones the template, and Return deactivates it again. Init must run before any other
 * call, since it sets Instance and builds both maps.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class MonoPull : MonoBehaviour {
    public static MonoPull Instance;

    Dictionary<string, List<PullNode>> hash;
    Dictionary<string, GameObject> aux;

    public void Init() {
        Instance = this;
        hash = new Dictionary<string, List<PullNode>>();
        aux = new Dictionary<string, GameObject>();
        for (int i = 0; i < transform.childCount; ++i) {
            Transform child = transform.GetChild(i);
            hash.Add(child.name, new List<PullNode>());
            aux.Add(child.name, child.GetChild(0).gameObject);
            for (int j = 1; j < child.childCount; ++j) {
                //add children
                hash[child.name].Add(new PullNode() {
                    obj = child.GetChild(j).gameObject
                });
            }
        }
    }

    public GameObject Pop(string key) {
        // Takes the first inactive node in list order; an unknown key throws KeyNotFoundException
        // from the dictionary lookup.
        PullNode node = hash[key].Find(x => !x.active);
        if (node == null) {
            //pull is over, extend it
            node = Extend(key);
        }
        node.active = true;
        node.obj.SetActive(true);
        return node.obj;
    }

    public void Return(GameObject obj, string key) {
        PullNode node = hash[key].Find(x => x.obj == obj);
        node.active = false;
        node.obj.SetActive(false);
    }

    public void Return(GameObject obj) {
        // Scans every pool in turn for the node holding obj; First throws if no pool contains it.
        string key = hash.First(x => x.Value.Find(y => y.obj == obj) != null).Key;
        Return(obj, key);
    }

    //extend the source pull
    PullNode Extend(string key) {
        // using original source
        GameObject obj = Instantiate(aux[key]);
        // The clone goes under the same pool object as the template, while the template itself is
        // never handed out because Init skips child 0.
        obj.transform.SetParent(aux[key].transform.parent);

        PullNode node = new PullNode() {
            obj = obj
        };
        hash[key].Add(node);
        return node;
    }

    private class PullNode {
        public GameObject obj;
        public bool active;
    }
}
