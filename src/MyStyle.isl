<?xml version="1.0" encoding="utf-8"?>
<!-- Style library "MyStyle" loaded by the grids; the controls' own look applies. -->
<styleLibrary name="MyStyle" />
