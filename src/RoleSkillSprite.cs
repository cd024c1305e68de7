/*
 * Serializable holder of two sprite arrays for skill icons.
 */
using System;
using UnityEngine;

[Serializable]
public class RoleSkillSprite {
    public Sprite[] normalSkillSprites;
    public Sprite[] petWithSkillSprite;
}
