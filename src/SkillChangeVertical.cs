/*
 * Plays column-changing symbol skills: DoSkill starts one DoVerticalChange coroutine per skill
 * symbol and waits for all of them. Each coroutine gathers targets in the master symbol's column
 * and replaces them with wild symbols. The big variant makes one big wild that the other column
 * symbols link to; every other skill makes a small wild per target. In DebugFastMode the changes
 * happen at once. Otherwise a per-skill effect, camera punch and waits come first, and the changed
 * symbols are set to the skill state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gokit;

public class SkillChangeVertical : MonoBehaviour {

    IEnumerator DoVerticalChange(Symbol master, float duration)
    {
        List<Symbol> targets = new List<Symbol>();

        SymbolInfo.SKILL skill = master.GetSymoblSkill;

        int x = master.LINE_X;
        foreach (Symbol symbol in Slot.ResultSymbolList(x))
        {
            // The big variant takes every symbol in the column; the other skills take the master
            // itself plus basic non-wild symbols.
            if (skill == SymbolInfo.SKILL.change_vertical_big)
            {
                targets.Add(symbol);
            }
            else
            {
                if (symbol == master || ( symbol.GetSymbolType == SymbolInfo.TYPE.basic && false == symbol.IsWildSymbol))
                    targets.Add(symbol);
            }
        }

        // With no targets, nothing is changed and no effect is played.
        if (0 == targets.Count)
            yield break;

        // No Delay
        if (SlotDefine.DebugFastMode)
        {
            if(skill == SymbolInfo.SKILL.change_vertical_big)
            {
                // The last target becomes the big wild and the earlier ones link to it, so a
                // column of 3 gives one replacement and two links.
                var linkSymbol = Slot.ChangeSymbol(targets[targets.Count - 1], SymbolInfo.SymbolName.symbol_wild_big, true);
                if (null == linkSymbol)
                {
                    Debug.LogError("Faild DoVerticalChange:ChangeSymbol");
                    yield break;
                }
                for (int i = 0; i < targets.Count - 1; i++)
                {
                    targets[i].SetLinkSymbol(linkSymbol);
                }
            }
            else
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    Slot.ChangeSymbol(targets[i], SymbolInfo.SymbolName.symbol_wild_small, true);
                }
            }
        }
        else
        {
            master.SetSymbolState(SymbolState.eState.skill);

            // Each listed skill has its own lead-in before the change; a skill not listed here
            // changes with no wait.
            if (skill == SymbolInfo.SKILL.change_bomb)
            {
                FXManagerWorld.Instance.CreateFx(0, master._transform.position, 3);
                yield return new WaitForSeconds(2.0f);
            }
            else if (skill == SymbolInfo.SKILL.change_sword)
            {
                yield return new WaitForSeconds(1.0f);
            }
            else if (skill == SymbolInfo.SKILL.change_vertical_big)
            {
                FXManagerWorld.Instance.CreateFx(0, master._transform.position, 2);
                yield return new WaitForSeconds(2.0f);
            }
            else if (skill == SymbolInfo.SKILL.change_vertical)
            {
                PlayCameraCtrl.Instance.DoPunchCamera(1.0f, 0.1f, 0.3f);
                yield return new WaitForSeconds(0.9f);
            }


            if (skill == SymbolInfo.SKILL.change_vertical_big)
            {
                var linkSymbol = Slot.ChangeSymbol(targets[targets.Count - 1], SymbolInfo.SymbolName.symbol_wild_big, true);
                if (null == linkSymbol)
                {
                    Debug.LogError("Faild DoVerticalChange:ChangeSymbol");
                    yield break;
                }

                linkSymbol.SetSymbolState(SymbolState.eState.skill);

                for (int i = 0; i < targets.Count - 1; i++)
                {
                    targets[i].SetLinkSymbol(linkSymbol);
                }

                PlayCameraCtrl.Instance.DoPunchCamera(0.1f, 0.03f);

                yield return new WaitForSeconds(0.5f);

            }
            else
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    Symbol symbol = Slot.ChangeSymbol(targets[i], SymbolInfo.SymbolName.symbol_wild_small, true);
                    if (null == symbol)
                    {
                        Debug.LogError("Faild DoVerticalChange:ChangeSymbol");
                        // A failed change stops the coroutine and leaves the remaining targets
                        // unchanged.
                        yield break;
                    }
                    symbol.SetSymbolState(SymbolState.eState.skill);
                }

                PlayCameraCtrl.Instance.DoPunchCamera(0.4f, 0.1f);
                yield return new WaitForSeconds(0.4f);
            }

        }
    }

    public IEnumerator DoSkill(List<Symbol> skills)
    {
        if (0 == skills.Count)
            yield break;

        float duration = 1.0f;

        Coroutine[] coroutines = new Coroutine[skills.Count];
        for (int i = 0; i < skills.Count; i++)
        {
            // All skills start together, so their effects overlap instead of running in sequence.
            coroutines[i] = StartCoroutine(DoVerticalChange(skills[i], duration));
        }

        // Yielding each Coroutine in turn waits until every one has finished, whatever order they
        // end in.
        for(int i =0 ; i < coroutines.Length; ++i)
        {
            yield return coroutines[i];
        }

        // A final half-second pause after all changes, skipped in fast mode.
        if (!SlotDefine.DebugFastMode)
            yield return new WaitForSeconds(0.5f);
    }
}
