#!/usr/bin/python3
"""Stand-in for the Danmu2Ass converter that Helper.GetAss runs (PublicConfig.Danmu2AssFilePath).

Reads a comment XML, <d p="time,...">text</d> for each comment, and writes the subtitles beside
it, same name with .ass: a [Script Info], one style, and a Dialogue line for each comment,
shown from its time for SHOWN seconds.
Usage: danmu2ass.py XML
"""
import os
import sys
import xml.etree.ElementTree as ET

SHOWN = 5.0


def stamp(seconds):
    centi = int(round(seconds * 100))
    return "%d:%02d:%02d.%02d" % (centi // 360000, centi // 6000 % 60, centi // 100 % 60, centi % 100)


source = sys.argv[1]
lines = [
    "[Script Info]",
    "ScriptType: v4.00+",
    "",
    "[V4+ Styles]",
    "Format: Name, Fontname, Fontsize, PrimaryColour, Alignment",
    "Style: Default,Arial,25,&H00FFFFFF,8",
    "",
    "[Events]",
    "Format: Layer, Start, End, Style, Name, MarginL, MarginR, MarginV, Effect, Text",
]
for d in ET.parse(source).getroot().iter("d"):
    start = float(d.get("p").split(",")[0])
    text = (d.text or "").replace("\n", "\\N")
    lines.append("Dialogue: 0,%s,%s,Default,,0,0,0,,%s" % (stamp(start), stamp(start + SHOWN), text))
with open(os.path.splitext(source)[0] + ".ass", "w", encoding="utf-8") as f:
    f.write("\n".join(lines) + "\n")
